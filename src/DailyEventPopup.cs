/*
 * Menu popup that shows today's daily event: its title, its description, its icon set and a
 * countdown to local midnight. Each setup asks DailyEventManager for the current event and removes
 * the previous event's bonus and button listener. It then runs InitialSetup on the new event and
 * wires the button to its GetItNow. Update refreshes the countdown every frame, and the close and
 * back buttons both pop this menu through NMenuManager.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DailyEventPopup : IMenu
{
    [SerializeField] TextMeshProUGUI title;
    [SerializeField] TextMeshProUGUI timeRemaining;
    [SerializeField] TextMeshProUGUI definitionTitle;
    [SerializeField] TextMeshProUGUI definition;
    /// <summary>
    /// Must be assigned, because both setup and the per-frame countdown read from it.
    /// </summary>
    [SerializeField] DailyEventManager dailyEventManager;
    [SerializeField] Button getItNowButton;
    [SerializeField] Button closeButton;
    /// <summary>
    /// Event applied by the last setup; the next setup removes its bonus and listener.
    /// </summary>
    private IDailyEvent prevDailyEvent;
    private IDailyEvent dailyEvent;

    public GameObject manicMondaySet;
    public GameObject terrificTuesdaySet;
    public GameObject wackyWednesdaySet;
    public GameObject tryoutThursdaySet;
    public GameObject funkyFridaySet;
    public GameObject supremeSaturdaySet;
    public GameObject superSundaySet;
    public GameObject sundaySaleSet;

    void Start ()
    {
        SetupPopup();
        closeButton.onClick.AddListener(CloseButtonPressed);
	}

    void Update()
    {
        TimeSpan currentTime = dailyEventManager.TimeTillMidnight;
        // The fields are not zero-padded, so 1 hour 5 minutes 3 seconds shows as 1h:5m:3s. The
        // Days part is not shown, and it is zero for any span under a day.
        timeRemaining.text = $"Time Remaining: {currentTime.Hours}h:{currentTime.Minutes}m:{currentTime.Seconds}s";
    }

    private void OnEnable()
    {
    }

    public override void Show()
    {
        // The base Show runs first, and then the popup is rebuilt for whatever event is current at
        // that moment.
        base.Show();
        SetupPopup();
    }

    void CloseButtonPressed()
    {
        NMenuManager.Manager.PopMenu();
    }

    /// <summary>
    /// Removes the previous event's bonus and button listener before applying today's, so two
    /// bonuses never stack. Each show runs it, so a show after midnight has the new day's event.
    /// </summary>
    private void SetupPopup()
    {
        if (prevDailyEvent != null)
        {
            prevDailyEvent.RemoveBonus();
            getItNowButton.onClick.RemoveListener(prevDailyEvent.GetItNow);
        }

        dailyEvent = dailyEventManager.GetEventForCurrentDay();
        prevDailyEvent = dailyEvent;
        dailyEvent.InitialSetup();
        // The previous event's listener was removed above, so the button has one listener.
        getItNowButton.onClick.AddListener(dailyEvent.GetItNow);
        SetPanelData();
    }

    private void SetPanelData()
    {
        title.text = dailyEvent.Title;
        TimeSpan currentTime = dailyEventManager.TimeTillMidnight;
        timeRemaining.text = $"Time Remaining: {currentTime.Hours}h:{currentTime.Minutes}m:{currentTime.Seconds}s";
        definitionTitle.text = dailyEvent.DefinitionTitle;
        definition.text = dailyEvent.Definition;
        // Hides every icon set before the current event's set is enabled, so a set from an earlier
        // event does not stay visible.
        AllSetsInactive();
        dailyEvent.IconSet.SetActive(true);
    }

    public override void OnBackButtonPressed()
    {
        // The back button acts the same as the close button.
        CloseButtonPressed();
    }

    private void AllSetsInactive()
    {
        manicMondaySet.SetActive(false);
        terrificTuesdaySet.SetActive(false);
        wackyWednesdaySet.SetActive(false);
        tryoutThursdaySet.SetActive(false);
        funkyFridaySet.SetActive(false);
        supremeSaturdaySet.SetActive(false);
        superSundaySet.SetActive(false);
        sundaySaleSet.SetActive(false);
    }
}
