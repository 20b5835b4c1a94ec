/// <summary>
/// Plays the standard or back click sound when its UI item is clicked. It subscribes in OnEnable
/// and unsubscribes in OnDisable so handlers don't pile up, and NONE never subscribes.
/// </summary>
public class ButtonSoundController : tk2dUIBaseItemControl
{
	public enum BUTTON_TYPE
	{
		STANDARD_BUTTON,
		BACK_BUTTON,
		NONE
	}
	public BUTTON_TYPE ButtonType;

	void OnEnable () 
	{
		if (uiItem && ButtonType != BUTTON_TYPE.NONE)
			uiItem.OnClick += PlayClickSound;
	}
	 
	void OnDisable () 
	{
		if (uiItem && ButtonType != BUTTON_TYPE.NONE)
			uiItem.OnClick -= PlayClickSound;
	}

	void PlayClickSound()
	{
		switch(ButtonType)
		{
			case BUTTON_TYPE.STANDARD_BUTTON:
				GameAudioController.PlayStandardUIClick();
				break;

			case BUTTON_TYPE.BACK_BUTTON:
				GameAudioController.PlayBackUIClick();
				break;
		}
	}
}
