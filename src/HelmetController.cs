/*
 * Attaches a helmet and a magnet helmet to a bone and toggles them, along with a hair object, as
 * power-ups. Setup must run first, since it stores both objects and sets GameData.CanUseHelmet.
 * ShowHelmet spends one helmet from GameData and starts a 30-second timer. UpdateHelmet counts
 * that timer down and calls HideHelmet when it reaches zero. The isActive and isMagnetActive flags
 * decide whether the hair reappears when either helmet is hidden.
 */
using UnityEngine;

public class HelmetController : MonoBehaviour 
{
	public Transform HelmetBone;
    public GameObject HatHair;

	GameObject Helmet;
	GameObject MagnetHelmet;

    public bool useCustomRotation = false;
    public Vector3 helmetRotation = Vector3.zero;



	bool isActive = false;
	bool isMagnetActive = false;
	
	public virtual void Setup(GameObject Helmet, GameObject MagnetHelmet, Transform bmxBoy)
	{
		GameData.CanUseHelmet = true;

		this.Helmet = Helmet;
		this.MagnetHelmet = MagnetHelmet;

		// Parenting to the bone at zero local offset makes the helmet follow it; the rotation is
		// only overridden when useCustomRotation is set.
		Helmet.transform.parent = HelmetBone;
		Helmet.transform.localPosition = Vector3.zero;
        if (useCustomRotation)
            Helmet.transform.localRotation = Quaternion.Euler(helmetRotation);


		MagnetHelmet.transform.parent = HelmetBone;
		MagnetHelmet.transform.localPosition = Vector3.zero;
        if (useCustomRotation)
            MagnetHelmet.transform.localRotation = Quaternion.Euler(helmetRotation);


		this.Helmet.SetActive(false);
		this.MagnetHelmet.SetActive(false);
	}

	public void ShowHelmet()
	{
		// Needs a helmet in stock, none already worn, and helmet use enabled by Setup.
		if (GameData.HelmetQuantity > 0 && !isActive && GameData.CanUseHelmet)
		{
			GameData.HelmetQuantity--;
			GameData.HelmetTimeRemaining = 30.0f;
			NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Helmet, GameData.HelmetTimeRemaining);
			Mission.AddProgressToMissions(MissionType.UseHelmet, 1.0f);
			
			isActive = true;

            if (HatHair != null)
                HatHair.SetActive(false);

            if (Helmet != null)
                Helmet.SetActive(true);

			GameAudioController.PlayHelmetEquip();
		}
		else if (GameData.HelmetQuantity <= 0 && !isActive && GameData.CanUseHelmet)
		{
			NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Helmet, GameData.HelmetTimeRemaining);
			NMenuManager.Manager.GetMenuPlay().DeactivatePowerup(PowerUpType.Helmet);
		}
	}

	public void ShowMagnetHelmet()
	{
		isMagnetActive = true;

        if (MagnetHelmet != null)
            MagnetHelmet.SetActive(true);

        if (HatHair != null)
            HatHair.SetActive(false);
	}

	public void HideMagnetHelmet()
	{
		isMagnetActive = false;

        if (MagnetHelmet != null)
            MagnetHelmet.SetActive(false);

        // Both helmets hide the hair, so it only returns when the regular helmet is not worn
        // either.
        if (HatHair != null && !isActive)
            HatHair.SetActive(true);
	}
	
	public void UpdateHelmet(float dT)
	{
		// Once the timer drops to zero or below it stops counting, so HideHelmet runs once per
		// expiry; e.g. 0.1 left with dT 0.25 gives -0.15, hides, and later calls skip.
		if (GameData.HelmetTimeRemaining > 0.0f)
		{
			GameData.HelmetTimeRemaining -= dT;

			
			if (GameData.HelmetTimeRemaining <= 0.0f)
			{
				HideHelmet();
			}
		}	
	}
	
	public void HideHelmet()
	{
		NMenuManager.Manager.GetMenuPlay().DeactivatePowerup(PowerUpType.Helmet);

		isActive = false;
		// Mirrors the magnet case: hair stays hidden while the magnet helmet is still on.
		if (HatHair != null && !isMagnetActive)
			HatHair.SetActive(true);

        if (Helmet != null)
            Helmet.SetActive(false);
	}

	public bool IsActive()
	{
		return isActive;
	}

	public bool IsMagnetActive()
	{
		return isMagnetActive;
	}
}
