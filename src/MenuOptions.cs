using UnityEngine;

/// <summary>
/// Settings: steering sensitivity in steps of 0.1, music and sound on or off. Each change goes to
/// GameData, which the game reads, and to PlayerData, from which NMenuManager loads them at start.
/// </summary>
public class MenuOptions : IMenu
{
	public tk2dUIItem SensitivityDownButton;

	public tk2dUIItem SensitivityUpButton;

	public tk2dUIItem MusicButton;

	public tk2dUIItem SoundButton;

	public tk2dUIItem BackButton;

	public tk2dTextMesh SensitivityText;

	public tk2dTextMesh MusicText;

	public tk2dTextMesh SoundText;

	private const float SENSITIVITY_STEP = 0.1f;

	private void Start()
	{
		SensitivityDownButton.OnClick += SensitivityDownOnClick;
		SensitivityUpButton.OnClick += SensitivityUpOnClick;
		MusicButton.OnClick += MusicOnClick;
		SoundButton.OnClick += SoundOnClick;
		BackButton.OnClick += BackButtonOnClick;
	}

	public override void Show()
	{
		base.Show();
		UpdateLabels();
	}

	private void SensitivityDownOnClick()
	{
		SetSensitivity(GameData.OptionSensitivity - SENSITIVITY_STEP);
	}

	private void SensitivityUpOnClick()
	{
		SetSensitivity(GameData.OptionSensitivity + SENSITIVITY_STEP);
	}

	private void SetSensitivity(float value)
	{
		// Rounded to one decimal so repeated steps do not drift.
		value = Mathf.Round(Mathf.Clamp(value, GameConstants.SensitivityLowest, 1f) * 10f) / 10f;
		GameData.OptionSensitivity = value;
		PlayerData.Sensitivity = value;
		Save();
	}

	private void MusicOnClick()
	{
		float value = (GameData.OptionMusicVolume > 0f) ? 0f : 1f;
		GameData.OptionMusicVolume = value;
		PlayerData.Music = value;
		Save();
	}

	private void SoundOnClick()
	{
		float value = (GameData.OptionSoundVolume > 0f) ? 0f : 1f;
		GameData.OptionSoundVolume = value;
		PlayerData.Sound = value;
		Save();
	}

	private void Save()
	{
		PlayerData.SaveAll();
		UpdateLabels();
	}

	private void UpdateLabels()
	{
		SensitivityText.text = "灵敏度 " + GameData.OptionSensitivity.ToString("0.0");
		MusicText.text = "音乐 " + ((GameData.OptionMusicVolume > 0f) ? "开" : "关");
		SoundText.text = "音效 " + ((GameData.OptionSoundVolume > 0f) ? "开" : "关");
	}

	private void BackButtonOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.PopMenu();
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
