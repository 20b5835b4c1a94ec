/*
 * Runs the first-play rider picker, which shows a boy rider on a bike and a girl rider on a bike.
 * Show sends returning players straight to the main menu. Otherwise it builds both rider models.
 * On the first show in a session it runs a timed loading bar and creates the plugins in stages; on
 * later shows it brings the UI in at once. A tap on either side stores that rider and bike in
 * PlayerData and plays the pick animations. PlayTap then destroys the models and starts the game.
 * selectedChar and m_Animating, both set here, block further taps once a pick or a hide has begun.
 */
using System.Collections;
using UnityEngine;

public class MenuMain : IMenu
{
	public tk2dTextMesh[] texts;
	/// <summary>
	/// Labels copied by index into texts, so texts may hold at most as many entries as this array.
	/// </summary>
	private string[] strs = new string[]
	{
		"男生",
		"男生",
		"女生",
		"女生",
		"加载中",
		"BMX BLAST",
		"点击",
		"选择 角色"
	};

	/// <summary>
	/// Static, so it lasts across menu instances for the session and the loading bar runs only on
	/// the first Show.
	/// </summary>
	public static bool ShownMenuBefore;

	private const float ADVERT_HEIGHT_OFFSET = 0f;

	public TweenScale wobbleTween;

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
		ResetTransformsForAnimation();
		// Left and BoyButton both pick the boy; Right and GirlButton both pick the girl.
		TapToPlayRight.OnClick += TapToPlayRightOnClick;
		TapToPlayLeft.OnClick += TapToPlayLeftOnClick;
		BoyButton.OnClick += TapToPlayLeftOnClick;
		GirlButton.OnClick += TapToPlayRightOnClick;
		Title.OnClick += OnLogoClick;
		Settings.OnClick += SettingsButtonOnClick;
		SetPreloaderSize();
	}

	private void OnLogoClick()
	{
		wobbleTween.enabled = true;
		// Reset before Play restarts the wobble from its start on every logo tap.
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}

	private void TapToPlayRightOnClick()
	{
		if (!selectedChar && !m_Animating)
		{
			TapToPlayOnClick(true);
		}
	}

	private void TapToPlayLeftOnClick()
	{
		if (!selectedChar && !m_Animating)
		{
			TapToPlayOnClick(false);
		}
	}

	public tk2dUIItem TapToPlayLeft;

	public tk2dUIItem TapToPlayRight;

	public tk2dUIItem BoyButton;

	public tk2dUIItem GirlButton;

	public tk2dUIItem Title;

	public tk2dUIItem Settings;

	public GameObject TapToPlayObject;

	public GameObject TitleObject;

	public GameObject SettingsObject;

	private bool createdCharacter;

	private GameObject m_GirlObject;

	private GameObject m_BoyObject;

	private GameObject m_GirlBikeObject;

	private GameObject m_BoyBikeObject;

	private Transform GirlTransform;

	private Transform BoyTransform;

	private bool selectedChar;

	public BMXCharaceBikeManager CharacterBikeManager;

	public GameObject Preloader;

	public tk2dClippedSprite LoadingBar;

	public GameObject LoadingText;

	private void SetPreloaderSize()
	{
		// Height over width for a 5:3 portrait screen. Taller screens scale the preloader up.
		float defaultReso = 1.6666666f;
		float currReso = (float)Screen.height / (float)Screen.width;
		if (currReso > 1.67f)
		{
			// currReso is always above defaultReso here, so Max always returns currReso /
			// defaultReso. For example, at 1080x2160 the ratio is 2.0 and the scale is multiplied
			// by 2.0 / 1.6667 ≈ 1.2. The multiply adds to the existing scale, so this expects a
			// single call.
			Preloader.transform.localScale *= Mathf.Max(defaultReso / currReso, currReso / defaultReso);
		}
	}

	/// <summary>
	/// true picks the girl (character 3, bike 2, glider 2). false picks the boy (character 0, bike
	/// 0) and leaves the glider unchanged.
	/// </summary>
	private void TapToPlayOnClick(bool isGirl)
	{
		selectedChar = true;
		if (!isGirl)
		{
			GirlTransform.GetComponent<Animation>().Play("SelectNo");
			m_GirlBikeObject.transform.GetComponent<Animation>().Play("SelectNoGirl");
			BoyTransform.GetComponent<Animation>().Play("SelectYes");
			m_BoyBikeObject.transform.GetComponent<Animation>().Play("SelectYesBoy");
			PlayerData.CharacterSelected = 0;
			PlayerData.CharacterCostumeSelected = 0;
			PlayerData.BikeSelected = 0;
			GameData.CurrentBikeCostume = 0;
			CharacterData.GetDataForID(0).UnlockAndSelect(0);
			BikeData.GetDataForID(0).UnlockAndSelect();
			StartCoroutine(PlayTap(BoyTransform.GetComponent<Animation>()));
		}
		else
		{
			GirlTransform.GetComponent<Animation>().Play("SelectYes");
			m_GirlBikeObject.transform.GetComponent<Animation>().Play("SelectYesGirl");
			BoyTransform.GetComponent<Animation>().Play("SelectNo");
			m_BoyBikeObject.transform.GetComponent<Animation>().Play("SelectNoBoy");
			PlayerData.CharacterSelected = 3;
			PlayerData.CharacterCostumeSelected = 0;
			PlayerData.BikeSelected = 2;
			PlayerData.GliderSelected = 2;
			GameData.CurrentBikeCostume = 0;
			CharacterData.GetDataForID(3).UnlockAndSelect(0);
			BikeData.GetDataForID(2).UnlockAndSelect();
			StartCoroutine(PlayTap(GirlTransform.GetComponent<Animation>()));
		}
		// Makes every later Show skip this picker and go to the main menu.
		PlayerData.PlayedBefore = true;
	}

	private IEnumerator PlayTap(Animation anim)
	{
		// Waits until the chosen rider's pick animation ends, or until the game state has already
		// become Playing.
		while (GameData.GameState != GameState.Playing && anim.isPlaying)
		{
			yield return new WaitForEndOfFrame();
		}
		// All four models are destroyed before the game starts, so the picker riders do not stay
		// in the gameplay scene.
		if (m_GirlObject != null)
		{
			Object.Destroy(m_GirlObject);
			m_GirlObject = null;
		}
		if (m_BoyObject != null)
		{
			Object.Destroy(m_BoyObject);
			m_BoyObject = null;
		}
		if (m_GirlBikeObject != null)
		{
			Object.Destroy(m_GirlBikeObject);
			m_GirlBikeObject = null;
		}
		if (m_BoyBikeObject != null)
		{
			Object.Destroy(m_BoyBikeObject);
			m_BoyBikeObject = null;
		}
		NMenuManager.Manager.PlayGame();
		if (!m_Animating)
		{
			// The hide uses an empty callback because PlayGame has already been asked to start the
			// game.
			StartCoroutine(AnimatedHide(delegate
			{
			}));
			AudioManager.Manager.PlaySound(GameAudioController.Instance.MenuBongoTry);
		}
		yield break;
	}

	private void SettingsButtonOnClick()
	{
		if (!m_Animating && !selectedChar)
		{
			// The settings menu opens only after the hide tween has finished.
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.DisplaySettingsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}

	private void CreateCharacterModels()
	{
		if (m_GirlObject != null)
		{
			Object.Destroy(m_GirlObject);
			m_GirlObject = null;
		}
		if (m_BoyObject != null)
		{
			Object.Destroy(m_BoyObject);
			m_BoyObject = null;
		}
		// When an asset is not cached, the manager's whole character or bike cache is cleared
		// before Load. Each ObjectData is cloned with Object.Instantiate.
		if (CharacterBikeManager.GetCharacter(3, 0).IsLoaded())
		{
			m_GirlObject = Object.Instantiate(CharacterBikeManager.GetCharacter(3, 0).ObjectData);
		}
		else
		{
			CharacterBikeManager.ClearCharacters();
			CharacterBikeManager.GetCharacter(3, 0).Load();
			m_GirlObject = Object.Instantiate(CharacterBikeManager.GetCharacter(3, 0).ObjectData);
		}
		// Both riders sit at the same spot; the pick animations keep them apart.
		m_GirlObject.transform.position = new Vector3(0f, 0.02f, -5.8f);
		if (CharacterBikeManager.GetCharacter(0, 0).IsLoaded())
		{
			m_BoyObject = Object.Instantiate(CharacterBikeManager.GetCharacter(0, 0).ObjectData);
		}
		else
		{
			CharacterBikeManager.ClearCharacters();
			CharacterBikeManager.GetCharacter(0, 0).Load();
			m_BoyObject = Object.Instantiate(CharacterBikeManager.GetCharacter(0, 0).ObjectData);
		}
		m_BoyObject.transform.position = new Vector3(0f, 0.02f, -5.8f);
		if (CharacterBikeManager.GetBike(2, 0).IsLoaded())
		{
			m_GirlBikeObject = Object.Instantiate(CharacterBikeManager.GetBike(2, 0).ObjectData);
		}
		else
		{
			CharacterBikeManager.ClearBikes();
			CharacterBikeManager.GetBike(2, 0).Load();
			m_GirlBikeObject = Object.Instantiate(CharacterBikeManager.GetBike(2, 0).ObjectData);
		}
		GirlTransform = m_GirlObject.transform;
		// Parenting the bike at local zero under its rider makes the bike follow the rider's
		// transform.
		m_GirlBikeObject.transform.parent = GirlTransform;
		m_GirlBikeObject.transform.localPosition = Vector3.zero;
		if (CharacterBikeManager.GetBike(0, 0).IsLoaded())
		{
			m_BoyBikeObject = Object.Instantiate(CharacterBikeManager.GetBike(0, 0).ObjectData);
		}
		else
		{
			CharacterBikeManager.ClearBikes();
			CharacterBikeManager.GetBike(0, 0).Load();
			m_BoyBikeObject = Object.Instantiate(CharacterBikeManager.GetBike(0, 0).ObjectData);
		}
		BoyTransform = m_BoyObject.transform;
		m_BoyBikeObject.transform.parent = BoyTransform;
		m_BoyBikeObject.transform.localPosition = Vector3.zero;
		GirlTransform.GetComponent<Animation>().Play("SelectIdle");
		m_GirlBikeObject.transform.GetComponent<Animation>().Play("SelectIdleGirl");
		BoyTransform.GetComponent<Animation>().Play("SelectIdle");
		m_BoyBikeObject.transform.GetComponent<Animation>().Play("SelectIdleBoy");
	}

	public override void Show()
	{
		base.Show();
		if (PlayerData.PlayedBefore)
		{
			// Returning players never see this picker; it removes itself and opens the main menu.
			NMenuManager.Manager.PopMenu(false);
			NMenuManager.Manager.DisplayMainMenu();
		}
		else
		{
			// Prevents a second set of models between two Shows. Hide clears the flag so that the
			// next Show rebuilds them.
			if (!createdCharacter)
			{
				CreateCharacterModels();
			}
			createdCharacter = true;
			if (ShownMenuBefore)
			{
				Preloader.SetActive(false);
				LoadingBar.gameObject.SetActive(false);
				LoadingText.gameObject.SetActive(false);
				StartCameraTransition();
				StartCoroutine(AnimatedShow());
			}
			else
			{
				Preloader.SetActive(true);
				LoadingBar.gameObject.SetActive(true);
				LoadingText.gameObject.SetActive(true);
				// Moves the UI far off to the side so it stays hidden behind the preloader until
				// FakeLoading finishes.
				TitleObject.transform.position = new Vector3(1000f, 0f, 0f);
				SettingsObject.transform.position = new Vector3(1000f, 0f, 0f);
				TapToPlayObject.transform.position = new Vector3(1000f, 0f, 0f);
				ShownMenuBefore = true;
				StartCoroutine(FakeLoading());
			}
		}
		// Resets on every Show so the player can pick again.
		selectedChar = false;
	}

	private IEnumerator FakeLoading()
	{
		float waitTime = 0f;
		float timeToWait = 10f;
		StartCoroutine(StaggerPluginsLoading(timeToWait));
		// Stops early if the panel is no longer showing.
		while (waitTime < timeToWait && IsPanelShowing())
		{
			waitTime += Time.deltaTime;
			// The bar width goes from half to full. For example, 5 of 10 seconds gives 0.5 + 0.5 ×
			// 0.5 = 0.75.
			LoadingBar.ClipRect = new Rect(0f, 0f, 0.5f + 0.5f * (waitTime / timeToWait), 1f);
			yield return new WaitForEndOfFrame();
		}
		StartCameraTransition();
		Preloader.SetActive(false);
		LoadingBar.gameObject.SetActive(false);
		LoadingText.gameObject.SetActive(false);
		TitleObject.transform.localPosition = new Vector3(0f, -0.5f, 0.2f);
		SettingsObject.transform.localPosition = new Vector3(-0.12f, -0.12f, 0.2f);
		TapToPlayObject.transform.localPosition = new Vector3(0f, -0.64f, 0.6912702f);
		StartCoroutine(AnimatedShow());
	}

	private IEnumerator StaggerPluginsLoading(float waitTime)
	{
		int pluginAmount = 3;
		// (10 − 2) / 3 ≈ 2.67 s, so the plugins start at about 2.67 s, 5.33 s and 8 s. The last
		// one starts about 2 s before the bar fills.
		float waitSecs = (waitTime - 2f) / pluginAmount;
		yield return new WaitForSeconds(waitSecs);
		PluginInterface.BillingInstance.Create();
		yield return new WaitForSeconds(waitSecs);
		PluginInterface.GameServicesInstance.Create();
		yield return new WaitForSeconds(waitSecs);
		PluginInterface.HouseAdInstance.GetXMLFromServer(true);
	}

	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.MAIN_MENU_FIRST_PLAY, true);
	}

	public override void Hide()
	{
		createdCharacter = false;
		base.Hide();
	}

	private bool m_Animating;

	private IEnumerator MoveBottomButtons(Vector3 pos)
	{
		// Only one move runs at a time. A call made during a move is dropped, not queued.
		if (movingButtons)
		{
			yield break;
		}
		movingButtons = true;
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, pos);
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		movingButtons = false;
	}

	private bool movingButtons;

	private IEnumerator AnimatedShow()
	{
		// Puts every element at its off-screen start first, so the tweens below always slide in
		// from the same place.
		ResetTransformsForAnimation();
		AVUtility.TweenPositionEaseInOut(TitleObject, TWEEN_POSITION_TIME, new Vector3(0f, -0.5f, 0.2f));
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, new Vector3(-0.12f, -0.12f, 0.2f));
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, new Vector3(0f, -0.64f, 0.6912702f));
		// Fades the tap prompt back in. AnimatedHide fades it to 0.
		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 1f);
		yield break;
	}

	private IEnumerator AnimatedHide(System.Action finishAction)
	{
		// m_Animating stays true for the whole tween. While it is true, Settings taps, rider picks
		// and the post-pick hide are ignored.
		m_Animating = true;
		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 0f);
		AVUtility.TweenPositionEaseInOut(TitleObject, TWEEN_POSITION_TIME, new Vector3(0f, 1f, 0.2f));
		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, new Vector3(3f, -0.15f, 0.2f));
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, new Vector3(0f, -1f, 0.6912702f));
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		// The callback runs while m_Animating is still true, so taps are still ignored when it
		// runs.
		finishAction();
		m_Animating = false;
	}

	private void ResetTransformsForAnimation()
	{
		// Off-screen starting positions: the title above, settings to the right and the tap prompt
		// below.
		TitleObject.transform.localPosition = new Vector3(0f, 1f, 0f);
		SettingsObject.transform.localPosition = new Vector3(3f, -0.15f, 0f);
		TapToPlayObject.transform.localPosition = new Vector3(0f, -1f, 0.6912702f);
	}

	/// <summary>
	/// Empty: the back button does nothing on this menu.
	/// </summary>
	public override void OnBackButtonPressed()
	{
	}
}
