/*
 * Drives the daily challenge screen: a row of task panels with rewards and ticks, the next prize,
 * the word of the day and a countdown to local midnight. Awake fills the static labels, and Start
 * records the home positions of the five animated groups and wires the buttons. Show refreshes
 * every panel and the prize before sliding the groups in. Leaving by the back or missions button
 * slides them out and changes menus only when that tween ends, while the achievements button may
 * sign in first and let Update open achievements later.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuDailyTask : IMenu
{
	[Serializable]
	public class TaskPanel
	{
		public tk2dTextMesh Prize;

		public GameObject CompleteTick;

		public void UpdateInfo(int pos)
		{
			// Negative values mark gem prizes; the sign only picks the label, and the absolute
			// value is shown, e.g. -20 shows 20 with the gem label.
			int reward = PlayerData.DailyRewards[pos];
			string currency = " 金币";
			if (reward < 0)
			{
				currency = " 钻石";
			}
			Prize.text = Math.Abs(reward) + currency;
			// Panels below the uncapped count of completed days get a tick, e.g. 3 days completed
			// ticks panels 0, 1 and 2.
			if (DailyTaskManager.Manager.GetDaysCompletedUncapped() > pos)
			{
				CompleteTick.SetActive(true);
			}
			else
			{
				CompleteTick.SetActive(false);
			}
		}
	}

	public tk2dTextMesh[] texts;

	public tk2dUIItem BackButton;

	public tk2dUIItem MissionsButton;

	public tk2dUIItem DailyTaskButton;

	public tk2dUIItem Achievements;

	public GameObject BackButtonObject;

	public GameObject DailyTaskObject;

	public GameObject PanelObject;

	public GameObject MissionsObject;

	public GameObject AchievementsObject;

	/// <summary>
	/// Home positions recorded in Start; the show and hide tweens move each group between these and
	/// a spot YOffscreenOffset away.
	/// </summary>
	private Vector3 initialBackPosition;

	private Vector3 initialDailyTaskPosition;

	private Vector3 initialMissionPosition;

	private Vector3 initialPanelPosition;

	private Vector3 initialAchievementsPosition;

	/// <summary>
	/// Set when achievements were asked for before sign-in, so Update can open them once signing in
	/// succeeds; Hide clears it.
	/// </summary>
	private bool pressedSignIn;

	public tk2dTextMesh TimeRemainingLabel;

	public tk2dTextMesh WOD;

	public tk2dTextMesh WODOutline;

	public GameObject WODHolder;

	public GameObject DayCompleteHolder;

	public tk2dTextMesh Prize;

	public GameObject PrizeCoin;

	public GameObject PrizeGem;

	/// <summary>
	/// Seconds part of the last countdown shown, so the label is rebuilt once per second rather
	/// than every frame.
	/// </summary>
	private int m_PreviousSecond;

	private float TabEX;

	private bool AnimatingMenu;

	public TaskPanel[] TaskPanels;

	/// <summary>
	/// Applied by position: texts[i] receives strs[i].
	/// </summary>
	private string[] strs = new string[19]
	{
		"每日挑战",
		"天",
		"天",
		"天",
		"天",
		"天",
		"目标",
		"目标",
		"任务",
		"任务",
		"成就",
		"成就",
		"1",
		"3",
		"4",
		"2",
		"5",
		"收集所有的字母",
		"时间:"
	};

	private float XOffscreenOffset = -10f;

	private float YOffscreenOffset = 10f;

	private float TabAX = -0.34f;

	private float TabBX = -0.11f;

	private float TabCX = 0.12f;

	private float TabDX = 0.34f;

	private Vector3 BackButtonPos = new Vector3(0.22f, 0.12f, 2.5f);

	private Vector3 TimeRemainingPos = new Vector3(0f, 0.19f, 0f);

	private Vector3 DailTaskPos = new Vector3(0f, 0.83f, 0f);

	private Vector3 CurrentWordPos = new Vector3(0f, 0.51f, 0f);

	private Vector3 XOffset = new Vector3(-10f, 0f, 0f);

	private Vector3 UpOffset = new Vector3(0f, 10f, 0f);

	private Vector3 DownOffset = new Vector3(0f, -10f, 0f);

	private static Action ui;

	private static Action uj;

	private void Awake()
	{
		InitTextByLanguage();
	}

	private void InitTextByLanguage()
	{	
		int count = texts.Length;
		for (int i = 0; i < count; i++)
		{
			texts[i].text = strs[i];
		}
	}

	private void Start()
	{
		BackButton.OnClick += BackButtonOnClick;
		DailyTaskButton.OnClick += DailyTaskButtonOnClick;
		MissionsButton.OnClick += MissionsButtonOnClick;
		initialBackPosition = BackButtonObject.transform.localPosition;
		initialMissionPosition = MissionsObject.transform.localPosition;
		initialDailyTaskPosition = DailyTaskObject.transform.localPosition;
		initialPanelPosition = PanelObject.transform.localPosition;
		initialAchievementsPosition = AchievementsObject.transform.localPosition;
		int count = TaskPanels.Length;
		for (int i = 0; i < count; i++)
		{
			TaskPanels[i].UpdateInfo(i);
		}
		Achievements.OnClick += AchievementsButtonOnClick;
	}

	private void Update()
	{
		// Time left until the next local midnight, e.g. at 18:56:51 it is 5 hours, 3 minutes and 9
		// seconds.
		TimeSpan timeSpan = DateTime.Today.AddDays(1.0) - DateTime.Now;
		if (timeSpan.Seconds != m_PreviousSecond)
		{
			m_PreviousSecond = timeSpan.Seconds;
			// Single-digit parts get a leading zero, so that span shows "05:03:09".
			string hours = ((timeSpan.Hours.ToString().Length != 1) ? string.Empty : "0") + timeSpan.Hours;
			string minutes = ((timeSpan.Minutes.ToString().Length != 1) ? string.Empty : "0") + timeSpan.Minutes;
			string seconds = ((timeSpan.Seconds.ToString().Length != 1) ? string.Empty : "0") + timeSpan.Seconds;
			TimeRemainingLabel.text = hours + ":" + minutes + ":" + seconds;
		}
		// Polled every frame, so achievements open as soon as a pending sign-in finishes, and only
		// once.
		if (pressedSignIn && PluginInterface.GameServicesInstance.IsSignedIn())
		{
			PluginInterface.GameServicesInstance.ShowAchievements();
			pressedSignIn = false;
		}
	}

	public override void Show()
	{
		base.Show();
		// Runs before anything below reads the manager's days, word or progress.
		DailyTaskManager.Manager.CheckForWordReset();
		for (int i = 0; i < TaskPanels.Length; i++)
		{
			TaskPanels[i].UpdateInfo(i);
		}
		// The prize shown is the next reward, indexed by the days completed; days past the
		// prize list reuse the last entry.
		int nextReward = PlayerData.DailyRewards[Mathf.Min(DailyTaskManager.Manager.GetDaysCompleted(), PlayerData.DailyRewards.Length - 1)];
		Prize.text = "赢得 " + Math.Abs(nextReward);
		// Zero or positive rewards show the coin icon and negative ones the gem icon, matching the
		// panel labels.
		if (nextReward >= 0)
		{
			PrizeCoin.SetActive(true);
			PrizeGem.SetActive(false);
		}
		else
		{
			PrizeCoin.SetActive(false);
			PrizeGem.SetActive(true);
		}
		// With no word available the completed-day notice takes the word's place.
		if (!DailyTaskManager.Manager.WordAvailable)
		{
			DayCompleteHolder.SetActive(true);
			WODHolder.SetActive(false);
		}
		else
		{
			DayCompleteHolder.SetActive(false);
			WODHolder.SetActive(true);
		}
		StartCoroutine(AnimatedShow());
		PlayerData.ShowingNewDailyMissionTag = false;
		PositionWOD();
	}

	private void PositionWOD()
	{
		WODOutline.text = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
		WOD.text = DailyTaskManager.Manager.GetCurrentProgress().ToUpper();
		// Moving the word left by half its estimated width centres it on its parent's origin; the
		// progress text takes the same spot so it lies over the outline.
		WODOutline.transform.localPosition = new Vector3(-WODOutline.GetEstimatedMeshBoundsForString(DailyTaskManager.Manager.GetCurrentWord().ToUpper()).extents.x, WODOutline.transform.localPosition.y, WODOutline.transform.localPosition.z);
		WOD.transform.localPosition = WODOutline.transform.localPosition;
	}

	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyCameraTransform(csGranRun.Instance.MenuCamTransforms.Missions);
	}

	public override void Hide()
	{
		// Clearing the pending sign-in keeps achievements from opening after this menu is gone.
		pressedSignIn = false;
		base.Hide();
	}

	private void ResetAnimationTransforms()
	{
		// The panel starts above its home spot and the other groups below theirs, so AnimatedShow
		// slides them in from opposite edges.
		BackButtonObject.transform.localPosition = initialBackPosition + Vector3.down * YOffscreenOffset;
		MissionsObject.transform.localPosition = initialMissionPosition + Vector3.down * YOffscreenOffset;
		DailyTaskObject.transform.localPosition = initialDailyTaskPosition + Vector3.down * YOffscreenOffset;
		PanelObject.transform.localPosition = initialPanelPosition + Vector3.up * YOffscreenOffset;
		AchievementsObject.transform.localPosition = initialAchievementsPosition + Vector3.down * YOffscreenOffset;
	}

	private IEnumerator AnimatedShow()
	{
		AnimatingMenu = true;
		ResetAnimationTransforms();
		AVUtility.TweenPositionEaseInOut(BackButtonObject, TWEEN_POSITION_TIME, initialBackPosition);
		AVUtility.TweenPositionEaseInOut(MissionsObject, TWEEN_POSITION_TIME, initialMissionPosition);
		AVUtility.TweenPositionEaseInOut(DailyTaskObject, TWEEN_POSITION_TIME, initialDailyTaskPosition);
		AVUtility.TweenPositionEaseInOut(PanelObject, TWEEN_POSITION_TIME, initialPanelPosition);
		AVUtility.TweenPositionEaseInOut(AchievementsObject, TWEEN_POSITION_TIME, initialAchievementsPosition);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		AnimatingMenu = false;
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		AnimatingMenu = true;
		AVUtility.TweenPositionEaseInOut(BackButtonObject, TWEEN_POSITION_TIME, initialBackPosition + Vector3.down * YOffscreenOffset);
		AVUtility.TweenPositionEaseInOut(MissionsObject, TWEEN_POSITION_TIME, initialMissionPosition + Vector3.down * YOffscreenOffset);
		AVUtility.TweenPositionEaseInOut(DailyTaskObject, TWEEN_POSITION_TIME, initialDailyTaskPosition + Vector3.down * YOffscreenOffset);
		AVUtility.TweenPositionEaseInOut(PanelObject, TWEEN_POSITION_TIME, initialPanelPosition + Vector3.up * YOffscreenOffset);
		AVUtility.TweenPositionEaseInOut(AchievementsObject, TWEEN_POSITION_TIME, initialAchievementsPosition + Vector3.down * YOffscreenOffset);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		AnimatingMenu = false;
		finishAction();
	}

	private void BackButtonOnClick()
	{
		// Clicks during either slide are ignored, so a second hide cannot start mid-tween.
		if (!AnimatingMenu)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	private void MissionsButtonOnClick()
	{
		if (!AnimatingMenu)
		{
			StartCoroutine(AnimatedHide(delegate
			{
				// Once the slide-out is done, this menu is popped before the missions menu is
				// displayed.
				NMenuManager.Manager.PopMenu();
				NMenuManager.Manager.DisplayMissionsMenu();
			}));
		}
	}

	private void AchievementsButtonOnClick()
	{
		// When not signed in, sign-in is started and pressedSignIn lets Update open achievements
		// once it succeeds.
		if (PluginInterface.GameServicesInstance.IsSignedIn())
		{
			PluginInterface.GameServicesInstance.ShowAchievements();
			return;
		}
		PluginInterface.GameServicesInstance.SignIn();
		pressedSignIn = true;
	}

	private void DailyTaskButtonOnClick()
	{
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
