using UnityEngine;

/// <summary>
/// The ads consent form (shown to players in the EU). AcceptButton agrees to personalised ads,
/// NonPersonalisedButton to non-personalised ones; either one records that the form was shown and
/// closes it. locationRecieved is set once the player's location is known; no location service
/// answers in this build, so it stays false unless set.
/// </summary>
public class ConsentForm : MonoBehaviour
{
	public static bool locationRecieved = false;

	public tk2dUIItem AcceptButton;
	public tk2dUIItem NonPersonalisedButton;

	private void Start()
	{
		AcceptButton.OnClick += AcceptOnClick;
		NonPersonalisedButton.OnClick += NonPersonalisedOnClick;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		if (NMenuManager.Manager.consentFormObj != null)
		{
			NMenuManager.Manager.consentFormObj.SetActive(true);
		}
	}

	private void AcceptOnClick()
	{
		Answer("0");
	}

	private void NonPersonalisedOnClick()
	{
		Answer("1");
	}

	private void Answer(string nonPersonalisedAds)
	{
		PlayerData.NonPersonalisedAds = nonPersonalisedAds;
		PlayerData.ShownConsentForm = true;
		NMenuManager.Manager.ShowingConsentForm = false;
		if (NMenuManager.Manager.consentFormObj != null)
		{
			NMenuManager.Manager.consentFormObj.SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
