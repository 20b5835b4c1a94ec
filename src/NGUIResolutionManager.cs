/*
 * Activates the UI root on awake and fixes its manual height at 1133.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class NGUIResolutionManager : MonoBehaviour
{
    private void Awake()
    {
        var uiroot = GetComponent<UIRoot>();
        uiroot.gameObject.SetActive(true);
        uiroot.manualHeight = 1133;
    }
}
