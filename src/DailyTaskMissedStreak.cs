/*
 * Popup shown when a streak day was missed. Closing it declines the save, while paying the gem
 * cost saves the streak through DailyTaskManager.UserSaveStreak; both paths then pop the menu.
 * Without enough gems it opens the not-enough-gems menu with the shortfall instead.
 */
using UnityEngine;

public class DailyTaskMissedStreak : IMenu {

    public tk2dTextMesh[] texts;

    [SerializeField]
    tk2dUIItem Close;
    [SerializeField]
    tk2dUIItem SpendGem;

    string[] strs =
    {
        "哦,不!你错过了一天。",
        "继续你的每日连胜",
        "5"
    };

    int gemsToSave = 5;

    void Awake()
    {
        InitTextByLanguage();
    }

    private void InitTextByLanguage()
    {
        // Fills the text meshes from strs in order, so texts must not have more entries than the
        // three in strs.
        int size = texts.Length;
        for (int x = 0; x < size; x++)
        {
            texts[x].text = strs[x];
        }
    }
    // Use this for initialization
    void Start()
    {
        Close.OnClick += ClosePressed;
        SpendGem.OnClick += SpendGemPressed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ClosePressed()
    {
        DailyTaskManager.Manager.UserSaveStreak(false);
        GameAudioController.PlayMenuBack();
        NMenuManager.Manager.PopMenu();
    }

    void SpendGemPressed()
    {
        if (PlayerData.Gems >= gemsToSave)
        {
            PlayerData.Gems -= gemsToSave;
            GameData.GemsToSpend = PlayerData.Gems;
            DailyTaskManager.Manager.UserSaveStreak(true);
            GameAudioController.PlayMenuBack();
            NMenuManager.Manager.PopMenu();
        }
        else
        {
            // Example: with 2 gems the shortfall shown is 5 - 2 = 3.
            NMenuManager.Manager.m_MenuNotEnoughGems.GemsNeeded = gemsToSave - PlayerData.Gems;
            NMenuManager.Manager.DisplayNotEnoughGemsMenu();
        }
    }
}
