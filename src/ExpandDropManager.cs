/*
 * Runs an accordion of expandable UI panels, where clicking a closed panel opens it and closes any
 * open one. Each resize is a coroutine that lerps the panel's height and re-lays out the vertical
 * group every frame. A shared isExpanding flag makes clicks ignored while any resize runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpandDropManager : MonoBehaviour
{
    [SerializeField]
    private VerticalLayoutGroup layoutGroup;
    [SerializeField]
    private ParticleSystem expantionParticles;

    private bool isExpanding;

    [SerializeField]
    private List<PanelExpand> expandablePanels = new List<PanelExpand>();

    [SerializeField]
    private float expandDuration = 0.2f;

    void Start()
    {
        // Direct children with a PanelExpand are appended after any panels already assigned in the
        // inspector.
        for (int i = 0; i < transform.childCount; i++)
        {
            var panel = transform.GetChild(i).GetComponent<PanelExpand>();
            if (panel != null)
                expandablePanels.Add(panel);
        }

        for (int i = 0; i < expandablePanels.Count; i++)
        {
            // A copy of i is captured so each listener keeps its own index. Capturing the shared
            // loop variable would give every listener its final value, Count.
            int ii = i;
            expandablePanels[i].expandButton.onClick.AddListener(delegate { OnExpandButtonClick(ii); });
        }
    }

    void OnExpandButtonClick(int index)
    {
        // A click while panels are still resizing is ignored; their state is set when they end.
        if (isExpanding)
            return;

        if (expandablePanels[index].isExpanded)
        {
            SetPanel(index, false);
        }
        else
        {
            for (int i = 0; i < expandablePanels.Count; i++)
            {
                if (i == index)
                {
                    SetPanel(index, true);
                }
                else if (expandablePanels[i].isExpanded)
                {
                    SetPanel(i, false);
                }
            }
        }
    }

    void SetPanel(int panelIndex, bool expand)
    {
        StartCoroutine(SetPanelState(panelIndex, expand));
    }

    IEnumerator SetPanelState(int panelIndex, bool expand)
    {
        PanelExpand cachedPanel = expandablePanels[panelIndex];

        // Unless the panel is fully upgraded, this object is hidden while the panel is expanded
        // and shown when it is collapsed.
        if (cachedPanel.isFullyUpgraded == false)
            cachedPanel.disableOnExpandObject.SetActive(!expand);






        isExpanding = true;
        float timer = 0;

        float startSize = 0;
        float targetSize = 0;
        if (expand)
        {
            startSize = 140;
            targetSize = 270;
        }
        else
        {
            startSize = 270;
            targetSize = 140;
        }

        while (timer < expandDuration)
        {
            // With expandDuration 0.2 and timer 0.1, an expanding panel is 140 + (270 - 140) * 0.5
            // = 205 high.
            float newSize = Mathf.Lerp(startSize, targetSize, timer / expandDuration);
            cachedPanel.rootRect.sizeDelta = new Vector2(cachedPanel.rootRect.sizeDelta.x, newSize);
            layoutGroup.SetLayoutVertical();
            timer += Time.deltaTime;
            yield return null;
        }

        // The loop exits before t reaches 1, so the height is snapped to the target here.
        cachedPanel.rootRect.sizeDelta = new Vector2(cachedPanel.rootRect.sizeDelta.x, targetSize);

        // isExpanded changes only after the animation; clicks during it are ignored.
        cachedPanel.isExpanded = expand;

        // When one click starts two resizes, the first to finish clears this flag while the other
        // may still be running.
        isExpanding = false;

        expandablePanels[panelIndex] = cachedPanel;
    }

    void FireParticles(Vector3 position)
    {
        expantionParticles.transform.position = position;
        expantionParticles.Play();
    }
}
