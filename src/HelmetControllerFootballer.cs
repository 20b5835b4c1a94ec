/*
 * Extends setup so that, after both helmets are attached and hidden, an optional extra object is
 * hidden too.
 */
using UnityEngine;

public class HelmetControllerFootballer : HelmetController 
{	
	public GameObject OptionalItemToDisable;

	public override void Setup(GameObject Helmet, GameObject MagnetHelmet, Transform bmxBoy)
	{
		base.Setup(Helmet, MagnetHelmet, bmxBoy);

		if (OptionalItemToDisable != null)
			OptionalItemToDisable.SetActive(false);
	}
}
