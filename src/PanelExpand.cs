/*
 * Holds an expandable UI panel's button, the object to hide on expand, and state flags, and caches
 * its RectTransform in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelExpand : MonoBehaviour
{
    [HideInInspector]
    public RectTransform rootRect;
    public Button expandButton;
    public GameObject disableOnExpandObject;

    [HideInInspector]
    public bool isExpanded;
    [HideInInspector]
    public bool isFullyUpgraded;

    void Start()
    {
        rootRect = GetComponent<RectTransform>();
    }
}
