/*
 * Drives the in-run heads-up display: score and coin bars, timed powerup badges, the super boost
 * and death rocket buttons, the pause button and resume countdown, a queue of drop-down
 * notifications, the glider meter and on-screen tutorial prompts. Start hooks the pause button and
 * prepares every PowerupFill, and Update then refreshes badges, bars, score text and tutorial
 * prompts each frame. Gameplay code pushes events in through public methods such as
 * ActivatePowerup, TapGlider, UpdateGliderBar and ShowNotification. Most values are read from and
 * written to the shared GameData and PlayerData, while the powerup badges share a static list that
 * fixes their order on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuPlay : IMenu
{
    /// <summary>
    /// A horizontal bar built from three sprites whose center piece stretches with the length of
    /// its text, so the bar grows as the score or coin count gains digits.
    /// </summary>
    [Serializable]
    public class ScalingScoreBar
    {
        public tk2dSprite BarLeft;
        public tk2dSprite BarRight;
        public tk2dSprite BarCenter;
        public tk2dTextMesh Score;

        /// <summary>
        /// The center scale is 1.66 plus one unit per character, so "1,234" (five characters,
        /// separators included) gives an x scale of 6.66; it runs every frame from Update, so the
        /// bar tracks the text without any extra call.
        /// </summary>
        public void ScaleIt()
        {
            BarCenter.scale = new Vector3(1.66f + (1.0f * Score.text.Length), BarCenter.scale.y, BarCenter.scale.z);
            // GetBounds().extents is half the width, so doubling it moves the left cap one full
            // center width to the left of the center piece's origin, keeping the cap against the
            // stretched center.
            BarLeft.transform.position = new Vector3(BarCenter.transform.position.x - (BarCenter.GetBounds().extents.x * 2), BarLeft.transform.position.y, BarLeft.transform.position.z);
        }
    }

	public GameObject MaxBoostText;
	private float currentGliderBarY;
	public GameObject FireEffect;

    /// <summary>
    /// One on-screen badge that shows a timed powerup counting down; several instances share the
    /// static counters below, which decide where each badge sits in the row.
    /// </summary>
    [Serializable]
    public class PowerupFill
    {
        public int Pos;
        /// <summary>
        /// Count of badges currently shown, shared by all instances; it is the slot index handed to
        /// the next badge that starts, so it must stay equal to ActivePowerups.Count.
        /// </summary>
        public static int NumberActive = 0;
        /// <summary>
        /// Active badges in the order they started; a badge's index here is its slot on screen, and
        /// removing one shifts the later badges down a slot.
        /// </summary>
        public static List<PowerupFill> ActivePowerups = new List<PowerupFill>();

        public tk2dSpriteAnimator Animator;
        public tk2dSprite BackgroundSprite;
        public tk2dSprite HelmetSprite;
        public tk2dSprite AmountHolderSprite;
        public tk2dTextMesh HelmetAmount;
        public GameObject Holder;
        public GameObject Magnet;
        public GameObject DoubleJump;
        public GameObject ScoreMutliplier;
        public GameObject Helmet;

        public bool Active = false;
        /// <summary>
        /// Pulse is only set for the helmet badge after its timer animation ends, switching Update
        /// into a fade in and out that lasts five seconds of play time.
        /// </summary>
        public bool Pulse = false;
        public bool PulseUp = false;

        /// <summary>
        /// Slot the badge was last placed at; Update compares it with the current list index to
        /// notice when an earlier badge has left.
        /// </summary>
        private int currentPos;
        public float PulseTime = 0.0f;
        private PowerUpType currentPowerupType;

        /// <summary>
        /// Slot n sits at startPos - leftOffset * n, and since leftOffset.x is negative the x grows
        /// by 0.3 per slot: slot 0 at 0.166, slot 1 at 0.466, slot 2 at 0.766.
        /// </summary>
        readonly Vector3 leftOffset = new Vector3(-0.3f, 0, 0);
        readonly Vector3 startPos = new Vector3(0.166f, 0.45f, 1.0f);

        /// <summary>
        /// Called each frame through MenuPlay.UpdatePowerups; it freezes the timer animation
        /// outside Playing, slides the badge when its slot changes, and runs the helmet pulse until
        /// that ends.
        /// </summary>
        public void Update()
        {
            if (Active)
            {
                if (GameData.GameState != GameState.Playing)
                {
                    Animator.Pause();
                }
                else
                {
                    if (Animator.Paused)
                    {
                        Animator.Resume();
                    }

                    // Example: badges in slots 0, 1 and 2; when slot 0 finishes and is removed,
                    // the other two see indices 0 and 1 and each tweens over 0.4 s to its new
                    // position.
                    if (ActivePowerups.IndexOf(this) != currentPos)
                    {
                        currentPos = ActivePowerups.IndexOf(this);

						AVUtility.TweenPositionEaseInOut(Holder, 0.4f, startPos - (leftOffset * currentPos));
					}
                }
            }

            if (Pulse)
            {
                // While the helmet badge pulses the helmet cannot be used; the flag is set back to
                // true only when the pulse times out.
                GameData.CanUseHelmet = false;
                // PulseTime only advances while Playing, so pausing lengthens the pulse in real
                // time but not in play time.
                if (PulseTime < 5.0f)
                {
                    if(GameData.GameState == GameState.Playing)
                    {
                        PulseTime += Time.deltaTime;
                    }
                    if (!PulseUp)
                    {
                        // Lerping by deltaTime * 3 eases each alpha toward 0 by a fraction of the
                        // remaining gap per frame, so it never reaches 0 exactly; that is why the
                        // switch below triggers at 0.1 rather than at zero.
                        BackgroundSprite.color = Color.Lerp(BackgroundSprite.color, new Color(BackgroundSprite.color.r, BackgroundSprite.color.g, BackgroundSprite.color.b, 0.0f), Time.deltaTime * 3);
                        HelmetSprite.color = Color.Lerp(HelmetSprite.color, new Color(HelmetSprite.color.r, HelmetSprite.color.g, HelmetSprite.color.b, 0.0f), Time.deltaTime * 3);
                        AmountHolderSprite.color = Color.Lerp(AmountHolderSprite.color, new Color(AmountHolderSprite.color.r, AmountHolderSprite.color.g, AmountHolderSprite.color.b, 0.0f), Time.deltaTime * 3);
                        HelmetAmount.color = Color.Lerp(HelmetAmount.color, new Color(HelmetAmount.color.r, HelmetAmount.color.g, HelmetAmount.color.b, 0.0f), Time.deltaTime * 3);

                        // Only the background alpha decides the direction, and the other three
                        // sprites follow along because they are lerped at the same rate.
                        if (BackgroundSprite.color.a <= 0.1f)
                        {
                            PulseUp = true;
                        }
                    }
                    else
                    {
                        BackgroundSprite.color = Color.Lerp(BackgroundSprite.color, new Color(BackgroundSprite.color.r, BackgroundSprite.color.g, BackgroundSprite.color.b, 0.8f), Time.deltaTime * 3);
                        HelmetSprite.color = Color.Lerp(HelmetSprite.color, new Color(HelmetSprite.color.r, HelmetSprite.color.g, HelmetSprite.color.b, 0.8f), Time.deltaTime * 3);
                        AmountHolderSprite.color = Color.Lerp(AmountHolderSprite.color, new Color(AmountHolderSprite.color.r, AmountHolderSprite.color.g, AmountHolderSprite.color.b, 0.8f), Time.deltaTime * 3);
                        HelmetAmount.color = Color.Lerp(HelmetAmount.color, new Color(HelmetAmount.color.r, HelmetAmount.color.g, HelmetAmount.color.b, 0.8f), Time.deltaTime * 3);

                        // The rising half aims at 0.8 but turns around at 0.7, because the lerp
                        // would approach 0.8 without reaching it.
                        if (BackgroundSprite.color.a >= 0.7f)
                        {
                            PulseUp = false;
                        }
                    }

                }
                else
                {
                    // After five seconds the badge takes itself out of the shared row, the same
                    // way AnimationCompleted does for the other powerup types.
                    GameData.CanUseHelmet = true;
                    Pulse = false;
                    PulseTime = 0.0f;
                    NumberActive--;
                    ActivePowerups.Remove(this);
                    Active = false;
                    Holder.SetActive(false);
                }
            }
        }

        public PowerUpType GetPowerupType()
        {
            return currentPowerupType;
        }

        /// <summary>
        /// Restarts the timer animation from frame zero and sets the frame rate so the whole clip
        /// lasts length seconds; for example a 30-frame clip with length 10 plays at 3 fps.
        /// </summary>
        public void ResetAnim(float length)
        {
            Animator.StopAndResetFrame();
            Animator.Play();
            Animator.ClipFps = Animator.CurrentClip.frames.Length / length;
        }

        /// <summary>
        /// Speeding the clip to 100 fps makes it finish almost at once, which fires
        /// AnimationCompleted and removes the badge through the usual path.
        /// </summary>
        public void EndAnim()
        {
            Animator.ClipFps = 100;
        }

        /// <summary>
        /// Called once per badge from MenuPlay.Start; each call zeroes the shared count and hooks
        /// AnimationCompleted to this badge's animator.
        /// </summary>
        public void Setup()
        {
            NumberActive = 0;
            Holder.SetActive(false);
            Animator.AnimationCompleted += AnimationCompleted;
        }

        /// <summary>
        /// Clears every shown badge and empties the shared list; it does not touch the per-badge
        /// currentPos, which StartAnimation sets again when the badge is next used.
        /// </summary>
        public static void Reset()
        {
            NumberActive = 0;
            for (int i = 0; i < ActivePowerups.Count; ++i)
            {
                ActivePowerups[i].Active = false;
                ActivePowerups[i].Pulse = false;
                ActivePowerups[i].PulseTime = 0.0f;
                ActivePowerups[i].PulseUp = false;
                ActivePowerups[i].Holder.SetActive(false);
            }
            ActivePowerups.Clear();
        }

        /// <summary>
        /// Shows this badge for a powerup of the given type lasting length seconds, appends it to
        /// the shared row at the next free slot and starts its timer animation.
        /// </summary>
        public void StartAnimation(float length, PowerUpType type)
        {
            currentPowerupType = type;

            Active = true;
            ActivePowerups.Add(this);

            DoubleJump.SetActive(false);
            ScoreMutliplier.SetActive(false);
            Magnet.SetActive(false);
            Helmet.SetActive(false);

            Holder.SetActive(true);
            // Alphas are reset to full because a previous helmet pulse may have left them faded.
            BackgroundSprite.color = new Color(BackgroundSprite.color.r, BackgroundSprite.color.g, BackgroundSprite.color.b, 1.0f);
            HelmetSprite.color = new Color(HelmetSprite.color.r, HelmetSprite.color.g, HelmetSprite.color.b, 1.0f);
            AmountHolderSprite.color = new Color(AmountHolderSprite.color.r, AmountHolderSprite.color.g, AmountHolderSprite.color.b, 1.0f);
            HelmetAmount.color = new Color(HelmetAmount.color.r, HelmetAmount.color.g, HelmetAmount.color.b, 1.0f);
            Pulse = false;
            PulseTime = 0.0f;
            PulseUp = false;

            switch (type)
            {
                case PowerUpType.Magnet:
                    Magnet.SetActive(true);
                    break;
                case PowerUpType.ScoreMultiplier:
                    ScoreMutliplier.SetActive(true);
                    break;
                case PowerUpType.DoubleJump:
                    DoubleJump.SetActive(true);
                    break;
                case PowerUpType.Helmet:
                    Helmet.SetActive(true);
                    HelmetAmount.text = GameData.HelmetQuantity.ToString("N0");
                    // Counts above 99 need three or more digits, so the label is shrunk to 70
                    // percent to fit the holder.
                    if(GameData.HelmetQuantity > 99)
                    {
                        HelmetAmount.transform.localScale = Vector3.one * 0.7f;
                    }
                    else
                    {
                        HelmetAmount.transform.localScale = Vector3.one;
                    }
                    break;
            }

            // The slot is taken before NumberActive is incremented, so the first badge gets slot 0
            // and the second slot 1.
            currentPos = NumberActive;
            Holder.transform.localPosition = startPos - (leftOffset * NumberActive);
            NumberActive++;

            Animator.StopAndResetFrame();
            Animator.Play();
            Animator.ClipFps = Animator.CurrentClip.frames.Length / length;
        }

        /// <summary>
        /// Fires when the timer clip ends, either naturally or early through EndAnim; the helmet
        /// badge moves on to its pulse while every other type leaves the row at once.
        /// </summary>
        public void AnimationCompleted(tk2dSpriteAnimator animation, tk2dSpriteAnimationClip clip)
        {
            // activeInHierarchy is true only while the Holder is also active, which is the case
            // for a badge that is still shown.
            if (Helmet.activeInHierarchy)
            {
                Pulse = true;
                PulseUp = false;
                PulseTime = 0.0f;
            }
            else
            {
                NumberActive--;
                ActivePowerups.Remove(this);
                Active = false;
                Holder.SetActive(false);
            }
        }
    }

    private const float POSITION_TWEEN_TIME = 0.5f;
    private float timeTick;
    private float GLIDER_BAR_MAX_Y = 1.5f;
    private float initGliderY = -1.445f;
    private float endTutorialTime = 2.0f;
    private const float ACHIEVEMENT_HOLD_TIME = 3.0f;
    private bool startedShowGlide = false;
    private const bool ALLOWING_NIL_FACEBOOK_SCORES = false;

    public GameObject tutorial;
    public tk2dTextMesh tutorialText;

    public GameObject TutorialLeftArrow;
    public GameObject TutorialRightArrow;
    public GameObject TutorialDownArrow;
    public GameObject TutorialUpArrow;
    public GameObject FingerTap;

    public int numberPowerupActive = 0;

    public ScalingScoreBar ScalingScore;
    public ScalingScoreBar CoinScore;

    /// <summary>
    /// Fixed pool of badges; ActivatePowerup reuses an inactive one, so the array length caps how
    /// many powerups can show at the same time.
    /// </summary>
    public PowerupFill[] PowerupFills;

    public GameObject NotificationObject;
    public tk2dTextMesh NotificationTitle;
    private bool currentlyShowingNotification = false;
    public tk2dTextMesh WordBlack;
    public tk2dTextMesh WordWhite;

    public GameObject GliderBarObject;
    public tk2dSlicedSprite GliderBarFill;
    public tk2dTextMesh GliderBarLabel;

    public tk2dUIItem PauseButton;

    public tk2dTextMesh ResumeLabel;
    public tk2dTextMesh ResumeCountdownLabel;

    public tk2dTextMesh ScoreText;
    public tk2dTextMesh CoinText;
    public tk2dTextMesh ScoreMultiplierText;

    /// <summary>
    /// Found once in Start and read by the pause handlers to refuse pausing once the player is
    /// dead.
    /// </summary>
    private GamePlayer m_PlayerObject;
    /// <summary>
    /// Points at whichever button label currently shows the super boost count, since
    /// ShowPowerupButtons can place super boost in either button slot; the death rocket label works
    /// the same way.
    /// </summary>
    private tk2dTextMesh SuperBoostAmount;
    private tk2dTextMesh DeathRocketAmount;
    private float gliderBarY;
    public GameObject TapGliderCenter;
    public GameObject TapGliderSide;


    public GameObject TiltGliderCenter;
    public GameObject TiltGliderSide;

    [System.Serializable]
    public class Powerup
    {
        public GameObject PowerupButtonObject;
        public tk2dUIItem PowerupButton;
        public tk2dTextMesh PowerupAmount;
        public tk2dSprite DeathRocket;
        public tk2dSprite SuperBoost;
    }

    public Powerup Powerup1;
    public Powerup Powerup2;

    /// <summary>
    /// The notification panel slides between these two local positions: down to show, back up to
    /// hide.
    /// </summary>
    private Vector3 NotificationDropDownPos = new Vector3(0, -0.12f, 0.2f);
    private Vector3 OrigNotificationPos = new Vector3(0, 0.3f, 0.2f);
    /// <summary>
    /// Pending notifications, shown one at a time in arrival order by the DropDownNotification
    /// coroutine chain.
    /// </summary>
    private List<Notification> notificationQueue = new List<Notification>();

    public class Notification
    {
        public string Title;
        public string Description;
        public string WordOfTheDayBlack;
        public string WordOfTheDayWhite;
    }

    private Vector3 BottomRightButton1Pos = new Vector3(-0.22f, 0.09f, 1.0f);
    private Vector3 BottomRightButton2Pos = new Vector3(-0.22f, 0.35f, 1.0f);


    /// <summary>
    /// The pause button uses the handler that also asks for an interstitial ad; the plain handler
    /// is used only from the back button and from Update.
    /// </summary>
    void Start()
    {
        PauseButton.OnClick += PauseButtonWithAdOnClick;
        m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
        for (int i = 0; i < PowerupFills.Length; ++i)
        {
            PowerupFills[i].Setup();
        }
    }


    public void Reset()
    {
        startedShowGlide = false;
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
        }
    }

    /// <summary>
    /// Forwards the frame to every badge, since PowerupFill is a plain serialized class with no
    /// Update of its own from Unity.
    /// </summary>
    public void UpdatePowerups()
    {
        for (int i = 0; i < PowerupFills.Length; ++i)
        {
            PowerupFills[i].Update();
        }

    }

    /// <summary>
    /// Ends every active badge of the given type early through EndAnim; badges of other types are
    /// left alone.
    /// </summary>
    public void DeactivatePowerup(PowerUpType type)
    {
        for (int i = 0; i < PowerupFills.Length; ++i)
        {
            if (PowerupFills[i].Active && PowerupFills[i].GetPowerupType() == type)
            {
                PowerupFills[i].EndAnim();
            }
        }
    }

    /// <summary>
    /// If a badge of this type is already shown, its timer restarts with the new length and no
    /// badge is added; otherwise the first inactive badge starts, and if none is free the powerup
    /// gets no badge.
    /// </summary>
    public void ActivatePowerup(PowerUpType type, float length)
    {
        bool shouldUseNew = false;

        for (int i = 0; i < PowerupFills.Length; ++i)
        {
            if (PowerupFills[i].Active && PowerupFills[i].GetPowerupType() == type)
            {
                PowerupFills[i].ResetAnim(length);
                shouldUseNew = true;
            }
        }

        if (!shouldUseNew)
        {
            for (int i = 0; i < PowerupFills.Length; ++i)
            {
                if (!PowerupFills[i].Active)
                {
                    PowerupFills[i].StartAnimation(length, type);
                    // Setting i to the array length ends the loop after the first free badge is
                    // used, so only one badge starts.
                    i = PowerupFills.Length;
                }
            }
        }
    }

    /// <summary>
    /// Opens the pause menu only while the player is alive and the game is Playing.
    /// </summary>
    void PauseButtonOnClick()
    {
        if (m_PlayerObject.currentPlayerState != PlayerState.Dead && GameData.GameState == GameState.Playing)
        {
            NMenuManager.Manager.DisplayPauseMenu();
        }
    }

    /// <summary>
    /// The interstitial is requested on every press, before the check, so it is asked for even when
    /// the pause menu does not open.
    /// </summary>
    void PauseButtonWithAdOnClick()
    {

        SochoSdk.Instance.ShowInterstitial();

        if (m_PlayerObject.currentPlayerState != PlayerState.Dead && GameData.GameState == GameState.Playing)
        {
            NMenuManager.Manager.DisplayPauseMenu();
        }

    }


    void SuperBoostButtonOnClick()
    {

        // The super boost is usable with stock, with the cheetah on this run, or while free boosts
        // are on. Only the stock case spends a unit.
        if (GameData.SuperBoostQuantity > 0 || GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH || GameData.FreeSuperBoosts)
        {
            // A press while a boost is already running does nothing, so only one boost is consumed
            // per activation.
            if (!GameData.IsSuperBoosting)
            {
                // Mission progress is counted for every boost used, including free ones.
                Mission.AddProgressToMissions(MissionType.PurchaseAndUseSuperBoost, 1.0f);
                if (GameData.CharacterUsedOnRun != BMXCharacterBikeIds.CHEETAH && GameData.FreeSuperBoosts == false)
                {
                    GameData.SuperBoostQuantity--;
                }
                GameData.IsSuperBoosting = true;
                GameData.SpawnBoostTiles = true;
                if (SuperBoostAmount != null)
                {
                    SuperBoostAmount.text = "" + GameData.SuperBoostQuantity;
                }
            }
            //Don't decrement if double boost attribute
        }

    }

    /// <summary>
    /// Fires only with stock left and no rocket already pending, so a double press spends just one
    /// rocket.
    /// </summary>
    void DeathRocketButtonOnClick()
    {
        if (GameData.DeathRocketQuantity > 0 && !GameData.ShouldDeathRocket)
        {
            Mission.AddProgressToMissions(MissionType.PurchaseAndUseDeathRocket, 1.0f);
            GameData.DeathRocketQuantity--;
            GameData.ShouldDeathRocket = true;
            if (DeathRocketAmount != null)
            {
                DeathRocketAmount.text = "" + GameData.DeathRocketQuantity;
            }
        }
    }

    /// <summary>
    /// The back key pauses only after the tutorial is complete and is otherwise ignored.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        if (PlayerData.CompletedTutorial == true)
        {
            PauseButtonOnClick();
        }

    }

    /// <summary>
    /// Runs after the pause menu closes: counts 3, 2, 1, each number popping from triple size back
    /// to normal over 0.6 s and held for 0.7 s, about 2.1 s in all, before play resumes.
    /// </summary>
    public IEnumerator WaitForPauseResume()
    {
        PauseButton.gameObject.SetActive(false);
        ResumeLabel.gameObject.SetActive(true);
        ResumeCountdownLabel.gameObject.SetActive(true);

        ResumeCountdownLabel.text = "3";
        GameAudioController.PlayCountdown();
        ResumeCountdownLabel.transform.localScale = new Vector3(3, 3, 3);
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.gameObject, 0.6f, Vector3.one);
        yield return new WaitForSeconds(0.7f);
        ResumeCountdownLabel.text = "2";
        GameAudioController.PlayCountdown();
        ResumeCountdownLabel.transform.localScale = new Vector3(3, 3, 3);
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.gameObject, 0.6f, Vector3.one);
        yield return new WaitForSeconds(0.7f);
        ResumeCountdownLabel.text = "1";
        GameAudioController.PlayCountdown();
        ResumeCountdownLabel.transform.localScale = new Vector3(3, 3, 3);
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.gameObject, 0.6f, Vector3.one);
        yield return new WaitForSeconds(0.7f);

        GameAudioController.PlayCountdownGo();
        ResumeLabel.gameObject.SetActive(false);
        ResumeCountdownLabel.gameObject.SetActive(false);

        // Past 20 distance units the pause button replaces the powerup buttons; below that the
        // powerup buttons come back only if the tutorial is not yet complete.
        if (GameData.DistanceThisRun >= 20)
        {
            ShowPause();
        }
        else if (PlayerData.CompletedTutorial == false)
        {
            ShowPowerups();
        }

        // The game state switches to Playing only after the full countdown, so the run stays
        // frozen until the countdown ends.
        GameData.GameState = GameState.Playing;
        AudioManager.Manager.ResumeAll();
        csGranRun.Instance.PauseObstacleAudio(false);
    }

    /// <summary>
    /// Queues a notification that shows the current daily word and the progress on it, upper-cased,
    /// with an empty title.
    /// </summary>
    public void DisplayLetterNotification()
    {
        Notification theToAdd = new Notification();
        theToAdd.Title = "";
        theToAdd.Description = "";
        theToAdd.WordOfTheDayBlack = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
        theToAdd.WordOfTheDayWhite = DailyTaskManager.Manager.GetCurrentProgress().ToUpper();
        notificationQueue.Add(theToAdd);

        // If a notification is already on screen, the new one waits in the queue and the running
        // chain picks it up.
        if (!currentlyShowingNotification)
        {
            ShowDropDown();
        }
    }




    /// <summary>
    /// Queues a titled notification with no word-of-the-day text; the description is stored with
    /// it.
    /// </summary>
    public void ShowNotification(string title, string description)
    {
        Notification theToAdd = new Notification();
        theToAdd.Title = title;
        theToAdd.Description = description;
        theToAdd.WordOfTheDayBlack = "";
        theToAdd.WordOfTheDayWhite = "";

        notificationQueue.Add(theToAdd);

        if (!currentlyShowingNotification)
        {
            ShowDropDown();
        }
    }

    /// <summary>
    /// Marks a notification as showing and starts the coroutine, handing it this method as its
    /// finish action so each finished notification starts the next one.
    /// </summary>
    private void ShowDropDown()
    {
        currentlyShowingNotification = true;
        StartCoroutine(DropDownNotification(() => ShowDropDown()));
    }

    /// <summary>
    /// Shows the head of the queue for 3 s, slides it back up, waits 0.8 s for the slide, then
    /// calls finishAction to continue; once the queue is empty it clears the flag, ending the
    /// chain.
    /// </summary>
    private IEnumerator DropDownNotification(Action finishAction)
    {
        if (notificationQueue.Count > 0)
        {
            NotificationTitle.text = notificationQueue[0].Title;
            WordBlack.text = notificationQueue[0].WordOfTheDayBlack;
            WordWhite.text = notificationQueue[0].WordOfTheDayWhite;

            // extents.x is half the estimated text width, so moving left by it centers the word on
            // the panel's origin.
            WordBlack.transform.localPosition = new Vector3(-WordBlack.GetEstimatedMeshBoundsForString(notificationQueue[0].WordOfTheDayBlack).extents.x,
                WordBlack.transform.localPosition.y, WordBlack.transform.localPosition.z);

            // The white word is drawn at the same spot as the black one so the two overlap.
            WordWhite.transform.localPosition = WordBlack.transform.localPosition;

            // The entry leaves the queue before the waits, so entries queued during the display
            // are not lost.
            notificationQueue.RemoveAt(0);
            AVUtility.TweenPositionEaseInOut(NotificationObject, TWEEN_POSITION_TIME, NotificationDropDownPos);
            yield return new WaitForSeconds(3.0f);
            AVUtility.TweenPositionEaseInOut(NotificationObject, TWEEN_POSITION_TIME, OrigNotificationPos);
            yield return new WaitForSeconds(0.8f);
            finishAction();
        }
        else
        {
            currentlyShowingNotification = false;
        }
    }


    /// <summary>
    /// Resets the HUD for a new showing: hides the notification panel and empties its queue, hides
    /// glider and hill hints, refreshes coin, glider and multiplier displays, then chooses pause
    /// button or powerup buttons.
    /// </summary>
    public override void Show()
    {
        base.Show();

        NotificationObject.transform.localPosition = OrigNotificationPos;
        notificationQueue.Clear();
        currentlyShowingNotification = false;

        TapGliderCenter.SetActive(false);
        TapGliderSide.SetActive(false);

        TiltGliderSide.SetActive(false);
        TiltGliderCenter.SetActive(false);

        UpdateCoinDisplay();
        // Passing Running sets GliderPower back to 0 when the game is Playing and not paused, so
        // each showing starts with an empty meter.
        UpdateGliderDisplay(PlayerState.Running, 0);

        HideGliderMeter();
        UpdateMultiplier();

        if (GameData.GameState == GameState.Playing)
        {
            if (GameData.DistanceThisRun >= 20)
            {
                ShowPause();
            }
            else
            {
                ShowPowerups();
            }

            // During the tutorial the powerup buttons are hidden right after ShowPowerups may have
            // shown them.
            if (PlayerData.CompletedTutorial == false)
            {
                Powerup1.PowerupButtonObject.SetActive(false);
                Powerup2.PowerupButtonObject.SetActive(false);

            }
        }
        ResumeLabel.gameObject.SetActive(false);
        ResumeCountdownLabel.gameObject.SetActive(false);


    }

    /// <summary>
    /// Lays out the boost buttons from current stock: super boost in slot 1 and death rocket in
    /// slot 2 when both are available, otherwise whichever one is available in slot 1, and nothing
    /// when neither is.
    /// </summary>
    void ShowPowerupButtons()
    {
        Powerup1.PowerupButtonObject.SetActive(false);
        Powerup2.PowerupButtonObject.SetActive(false);

        if (GameData.DeathRocketQuantity > 0)
        {
            //Both Powerups
            if (GameData.SuperBoostQuantity > 0 || GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH || GameData.FreeSuperBoosts)
            {
                SuperBoostAmount = Powerup1.PowerupAmount;
                DeathRocketAmount = Powerup2.PowerupAmount;

                Powerup1.DeathRocket.gameObject.SetActive(false);
                Powerup1.SuperBoost.gameObject.SetActive(true);

                Powerup2.DeathRocket.gameObject.SetActive(true);
                Powerup2.SuperBoost.gameObject.SetActive(false);


                // Every handler is removed from both buttons before the right ones are added,
                // because this method can run many times per run and removing a handler that is
                // not attached has no effect; without it the handlers would pile up and one press
                // would fire several times.
                Powerup1.PowerupButton.OnClick -= SuperBoostButtonOnClick;
                Powerup1.PowerupButton.OnClick -= DeathRocketButtonOnClick;
                Powerup2.PowerupButton.OnClick -= SuperBoostButtonOnClick;
                Powerup2.PowerupButton.OnClick -= DeathRocketButtonOnClick;

                Powerup1.PowerupButton.OnClick += SuperBoostButtonOnClick;
                Powerup2.PowerupButton.OnClick += DeathRocketButtonOnClick;

                // With the cheetah or free boosts the count is not spent, so the label shows FREE
                // instead of a number.
                if (GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH || GameData.FreeSuperBoosts)
                {
                    Powerup1.PowerupAmount.text = "FREE";
                }
                else
                {
                    Powerup1.PowerupAmount.text = "" + GameData.SuperBoostQuantity;
                }

                Powerup2.PowerupAmount.text = "" + GameData.DeathRocketQuantity;

                Powerup1.PowerupButtonObject.SetActive(true);
                Powerup2.PowerupButtonObject.SetActive(true);

                // Buttons start at zero scale and tween to full size over 0.5 s so they pop in.
                Powerup1.PowerupButtonObject.transform.localScale = Vector3.zero;
                Powerup2.PowerupButtonObject.transform.localScale = Vector3.zero;

                AVUtility.TweenScaleEaseInOut(Powerup1.PowerupButtonObject, 0.5f, Vector3.one);
                AVUtility.TweenScaleEaseInOut(Powerup2.PowerupButtonObject, 0.5f, Vector3.one);
            }
            //Just deathrocket
            else
            {
                // Only death rocket stock: slot 1 carries the rocket icon and handler, and slot 2
                // stays hidden from the reset at the top.
                Powerup1.PowerupButton.OnClick -= SuperBoostButtonOnClick;
                Powerup1.PowerupButton.OnClick -= DeathRocketButtonOnClick;
                Powerup2.PowerupButton.OnClick -= SuperBoostButtonOnClick;
                Powerup2.PowerupButton.OnClick -= DeathRocketButtonOnClick;

                Powerup1.PowerupButton.OnClick += DeathRocketButtonOnClick;
                DeathRocketAmount = Powerup1.PowerupAmount;

                Powerup1.DeathRocket.gameObject.SetActive(true);
                Powerup1.SuperBoost.gameObject.SetActive(false);

                Powerup1.PowerupAmount.text = "" + GameData.DeathRocketQuantity;

                Powerup1.PowerupButtonObject.SetActive(true);
                Powerup1.PowerupButtonObject.transform.localScale = Vector3.zero;

                AVUtility.TweenScaleEaseInOut(Powerup1.PowerupButtonObject, 0.5f, Vector3.one);
            }
        }
        //Just super boost
        else if (GameData.SuperBoostQuantity > 0 || GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH || GameData.FreeSuperBoosts)
        {
            // Only super boost is available: slot 1 carries the boost, and slot 2 stays hidden.
            Powerup1.PowerupButton.OnClick -= SuperBoostButtonOnClick;
            Powerup1.PowerupButton.OnClick -= DeathRocketButtonOnClick;
            Powerup2.PowerupButton.OnClick -= SuperBoostButtonOnClick;
            Powerup2.PowerupButton.OnClick -= DeathRocketButtonOnClick;

            Powerup1.PowerupButton.OnClick += SuperBoostButtonOnClick;

            Powerup1.DeathRocket.gameObject.SetActive(false);
            Powerup1.SuperBoost.gameObject.SetActive(true);

            if (GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH || GameData.FreeSuperBoosts)
            {
                Powerup1.PowerupAmount.text = "FREE";
            }
            else
            {
                Powerup1.PowerupAmount.text = "" + GameData.SuperBoostQuantity;
            }

            SuperBoostAmount = Powerup1.PowerupAmount;

            Powerup1.PowerupButtonObject.SetActive(true);
            Powerup1.PowerupButtonObject.transform.localScale = Vector3.zero;
            AVUtility.TweenScaleEaseInOut(Powerup1.PowerupButtonObject, 0.5f, Vector3.one);
        }
    }

    /// <summary>
    /// Shrinks both buttons over 0.5 s and then deactivates them, so they stay visible until the
    /// shrink ends.
    /// </summary>
    IEnumerator HidePowerupButtons()
    {
        AVUtility.TweenScaleEaseInOut(Powerup1.PowerupButtonObject, 0.5f, Vector3.zero);
        AVUtility.TweenScaleEaseInOut(Powerup2.PowerupButtonObject, 0.5f, Vector3.zero);
        yield return new WaitForSeconds(0.5f);
        Powerup1.PowerupButtonObject.SetActive(false);
        Powerup2.PowerupButtonObject.SetActive(false);
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Acts only when the pause button is hidden, so repeated calls do not restart the hide
    /// coroutine for the powerup buttons.
    /// </summary>
    public void ShowPause()
    {
        if (!PauseButton.gameObject.activeInHierarchy)
        {
            PauseButton.gameObject.SetActive(true);
            StartCoroutine(HidePowerupButtons());
        }
    }

    /// <summary>
    /// The pause button and the powerup buttons take turns on screen; showing the powerups hides
    /// the pause button.
    /// </summary>
    void ShowPowerups()
    {
        PauseButton.gameObject.SetActive(false);
        ShowPowerupButtons();
    }

    /// <summary>
    /// Runs once until HideGliderTutorial clears startedShowGlide; a player who has glided before
    /// gets only the side hint, while a first-time glider gets the large center hint, which shrinks
    /// away by itself.
    /// </summary>
    public void ShowGliderTutorial()
    {
        if (!startedShowGlide)
        {
            if (PlayerData.Glided)
            {
                TiltGliderCenter.SetActive(false);
                TiltGliderSide.SetActive(true);
            }
            else
            {
                TiltGliderCenter.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                TiltGliderCenter.SetActive(true);
                TiltGliderSide.SetActive(false);
                StartCoroutine(HideGliderTut());
            }

            startedShowGlide = true;
        }
    }

    public void ShowDeathRocketTilt()
    {
        TiltGliderCenter.SetActive(false);
        TiltGliderSide.SetActive(true);
    }

    /// <summary>
    /// Waits at least 3 s of unpaused time and for as long as the player's current or next cell is
    /// a broken bridge, then shrinks the center hint to nothing over 0.3 s.
    /// </summary>
    private IEnumerator HideGliderTut()
    {
        float timeToWait = 3.0f;
        float t = 0.0f;

        // The bridge checks keep the hint up past 3 s until the player is clear of the gap.
        while (t < timeToWait || GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge || 
            GameData.PlayerCurrentCell.GetNextCell().CellType == enCellType.Broken_Bridge)
        {
            if (GameData.GameState != GameState.Pause)
            {
                t += Time.deltaTime;
            }

            // Any state other than Playing or Pause ends the coroutine without shrinking the hint.
            if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        // The tween scales the hint to zero but leaves it active; HideGliderTutorial deactivates
        // it.
        TweenScale scaleTween = TweenScale.Begin(TiltGliderCenter, 0.3f, Vector3.zero);
        scaleTween.method = UITweener.Method.EaseInOut;
    }

    /// <summary>
    /// Clearing startedShowGlide lets ShowGliderTutorial run again on the next glide.
    /// </summary>
    public void HideGliderTutorial()
    {
        startedShowGlide = false;
        TiltGliderCenter.SetActive(false);
        TiltGliderSide.SetActive(false);
    }

    public void HideDeathRocketTilt()
    {
        TiltGliderCenter.SetActive(false);
        TiltGliderSide.SetActive(false);
    }

    public void HideHillTutorial()
    {
        TapGliderCenter.SetActive(false);
        TapGliderSide.SetActive(false);
    }

    /// <summary>
    /// Players who have been on a hill before get the smaller side hint instead of the center one.
    /// </summary>
    public void ShowHillTutorial()
    {
        if (PlayerData.BeenOnHill)
        {
            TapGliderCenter.SetActive(false);
            TapGliderSide.SetActive(true);
        }
        else
        {
            TapGliderCenter.SetActive(true);
            TapGliderSide.SetActive(false);
        }

    }

    /// <summary>
    /// N0 adds group separators with no decimals, and the coin bar width follows this text through
    /// ScaleIt.
    /// </summary>
    public void UpdateCoinDisplay()
    {
        CoinText.text = GameData.CoinsCollectedOnRun.ToString("N0");
    }
    public void UpdateMultiplier()
    {
        ScoreMultiplierText.text = "x" + GameData.ScoreMultiplier;
    }

    /// <summary>
    /// Each tap adds 0.0625, so sixteen taps fill an empty meter; taps count only while the meter
    /// is shown, the player is not flying and the game is Playing and not paused.
    /// </summary>
    public void TapGlider(PlayerState currentState)
    {
        if (GliderBarObject.activeInHierarchy && currentState != PlayerState.Flying
            && GameData.GameState == GameState.Playing && !GameData.IsPaused)
        {
            if (GameData.GliderPower < 1f)
            {
                // A tap from 0.99 takes power to 1.0525; UpdateGliderBar clamps it back to 1 on
                // its next call.
                GameData.GliderPower += 0.0625f;
            }
        }
    }

    /// <summary>
    /// Sets the meter's label and then redraws the bar.
    /// </summary>
    public void UpdateGliderDisplay(PlayerState currentState, float timeRemaining)
    {
        GliderBarLabel.text = "TAP TO GET MORE GLIDE!";
        UpdateGliderBar(currentState, timeRemaining);
    }

    /// <summary>
    /// Outside flight, power decays and sets the bar height and the coming flight length; during
    /// flight the bar drains in line with the flight time left; the fire effect always rides the
    /// top of the bar.
    /// </summary>
    public void UpdateGliderBar(PlayerState currentState, float timeRemaining)
    {
        if (currentState != PlayerState.Flying
            && GameData.GameState == GameState.Playing && !GameData.IsPaused)
        {
            if (GameData.GliderPower < 1f)
            {
                // Power drains at 0.1 per second, but a full meter does not drain, so a player who
                // fills it keeps it full.
                GameData.GliderPower -= Time.deltaTime * 0.1f;
            }

            // Bar height is 1.5 at full power; for example power 0.5 gives a height of 0.75.
            gliderBarY = GLIDER_BAR_MAX_Y * GameData.GliderPower;

            if (GameData.GliderPower <= 0f)
            {
                MaxBoostText.SetActive(false);
                gliderBarY = 0f;
                GameData.GliderPower = 0f;
            }
            else if (GameData.GliderPower >= 1f)
            {
                MaxBoostText.SetActive(true);
                gliderBarY = GLIDER_BAR_MAX_Y;
                GameData.GliderPower = 1f;
            }
            else
            {
                MaxBoostText.SetActive(false);
            }

            // Flight length grows with both glider level and power; with a level length of 4, base
            // 1 and power 0.5, timeTick is 3 s.
            timeTick = PlayerData.GliderLengths[GameData.GliderLevel] * GameData.GliderPower + GameData.BaseGlider;
            currentGliderBarY = gliderBarY;

        }
        else if (currentState == PlayerState.Flying
             && GameData.GameState == GameState.Playing && !GameData.IsPaused)
        {
            MaxBoostText.SetActive(false);
            // Drains linearly: with a height of 0.75 and timeTick 3, 1.5 s remaining gives a
            // height of 0.375, and zero remaining gives an empty bar.
            gliderBarY = (currentGliderBarY / timeTick) * timeRemaining;
        }

		if (currentState == PlayerState.Running && !GameData.IsPaused && GameData.GameState == GameState.Playing)
		{
			// This runs after the non-flying branch, so while Running power is always put back to
			// 0 and the meter only builds in other non-flying states.
			GameData.GliderPower = 0f;
		}

		// initGliderY is the bar's base, so the flame sits at the bottom when empty and 1.5 higher
		// when full.
		FireEffect.transform.localPosition = new Vector3(FireEffect.transform.localPosition.x, initGliderY + gliderBarY, FireEffect.transform.localPosition.z);

	}

    public void ShowGliderMeter()
    {
        if (!GliderBarObject.activeInHierarchy)
        {
            GliderBarObject.SetActive(true);
        }
    }

    public void HideGliderMeter()
    {
        GliderBarObject.SetActive(false);
    }

    public void HidePauseButton()
    {
        PauseButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-frame refresh: advances powerup badges, resizes both score bars, writes the score,
    /// pauses whenever a message box is open, and chooses the tutorial prompt from the player's
    /// current cell.
    /// </summary>
    void Update()
    {
        UpdatePowerups();

        ScalingScore.ScaleIt();
        CoinScore.ScaleIt();

        // The score bar is resized before the new text is written, so its width follows the
        // previous frame's text.
        string scoreString = GameData.ScoreThisRun.ToString("N0");
        ScoreText.text = scoreString;

        // Pausing while a dialog is up stops the run behind it; PauseButtonOnClick ignores the
        // call unless the player is alive and the game is Playing.
        if (AVMsgBox.IsShowingDialog())
        {
            PauseButtonOnClick();
        }

        // On the tutorial end cell, a closing prompt with no arrows shows for 2 s of frame time,
        // counted down by endTutorialTime.
        if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.CellType == enCellType.TutorialEnd && endTutorialTime > 0.0f)
        {
            tutorial.SetActive(true);
            TutorialLeftArrow.SetActive(false);
            TutorialRightArrow.SetActive(false);
            TutorialUpArrow.SetActive(false);
            TutorialDownArrow.SetActive(false);
            FingerTap.SetActive(false);
            tutorialText.text = "自由骑行!";
			endTutorialTime -= Time.deltaTime;
        }
        else
        {
            tutorial.SetActive(false);

            // Any tile whose definition name starts with Tutorial shows the tutorial panel, with
            // arrows off before one is chosen by the name's ending.
            if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
            {
                String name = GameData.PlayerCurrentCell.TileDefinition.Name;
                if (name != null && name.StartsWith("Tutorial"))
                {
                    tutorial.SetActive(true);
                    TutorialLeftArrow.SetActive(false);
                    TutorialRightArrow.SetActive(false);
                    TutorialUpArrow.SetActive(false);
                    TutorialDownArrow.SetActive(false);
                    FingerTap.SetActive(false);

                    // Endings are matched exactly, so a name ending in Jumping 2 does not match
                    // Jumping, and names with an ending not listed here fall to the last branch
                    // with its default text.
                    if (name.EndsWith("Introduction"))
                    {
                        tutorialText.text = "骑行时间!";
                    }
                    else if (name.EndsWith("Swipe Left"))
                    {
                        TutorialLeftArrow.SetActive(true);
                        tutorialText.text = "向左滑动!";
                    }
                    else if (name.EndsWith("Swipe Right"))
                    {
                        TutorialRightArrow.SetActive(true);
                        tutorialText.text = "向右滑动!";
                    }
                    else if (name.EndsWith("Jumping"))
                    {
                        tutorialText.text = "向上滑动跳跃!";
                        TutorialUpArrow.SetActive(true);
                    }
                    else if (name.EndsWith("Jumping 2"))
                    {
                        tutorialText.text = "向上滑动滑行!";
                        TutorialUpArrow.SetActive(true);
                    }
                    else if (name.EndsWith("Swipe Left 2"))
                    {
                        TutorialLeftArrow.SetActive(true);
                        tutorialText.text = "向左滑动!";
                    }
                    else if (name.EndsWith("Sliding"))
                    {
                        tutorialText.text = "向下滑动来滑行!";
                        TutorialDownArrow.SetActive(true);
                    }
                    else if (name.EndsWith("Sliding 2"))
                    {
                        tutorialText.text = "向下滑动来滑行!";
                        TutorialDownArrow.SetActive(true);
                    }
                    else if (name.EndsWith("Coins"))
                    {
                        tutorialText.text = "收集金币!";
                    }
                    else if (name.EndsWith("DoubleTap"))
                    {
                        tutorialText.text = "双击戴上安全帽!";
                        FingerTap.SetActive(true);
                    }
                    else if (name.EndsWith("End"))
                    {
                        tutorialText.text = "太酷了!";
                    }
                    else if (name.EndsWith("Grind"))
                    {
                        tutorialText.text = "";
                    }
                    else
                    {
                        tutorialText.text = "太酷了!";
                    }
                }
            }
        }
    }
}
