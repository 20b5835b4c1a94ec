/*
 * Clones a house-ad template, and its navigation dot when one is set, under their own parents
 * until there are as many ads as the slot has active types, never fewer than three.
 */
using UnityEngine;

public class MultiHouseAd : MonoBehaviour
{
    [SerializeField]
    GameObject houseAdObjectToDuplicate;

    [SerializeField]
    GameObject navigationDotToDuplicate;

    [SerializeField]
    string slot;

    int minHouseAds = 3;

    void Start()
    {
        int numHouseAds = PluginInterface.HouseAdInstance.houseAdTypeCountActive(slot);
        // The template already counts as one ad, so the loop runs one time fewer: with 1 active
        // type it makes 2 copies, for 3 in all.
        for (int houseAdCount = 0; houseAdCount < Mathf.Max(numHouseAds, minHouseAds) - 1; houseAdCount++)
        {
            Instantiate(houseAdObjectToDuplicate, houseAdObjectToDuplicate.transform.parent);
            if(navigationDotToDuplicate != null)
            {
                Instantiate(navigationDotToDuplicate, navigationDotToDuplicate.transform.parent);
            }
        }
    }
}
