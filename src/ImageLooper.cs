/*
 * Cycles an Image through the sprites array, showing each for waitTime seconds of unscaled real
 * time, so it keeps running when Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageLooper : MonoBehaviour
{
	Image image;
	[SerializeField] Sprite[] sprites;
	[SerializeField] float waitTime = 1.0f;

	void OnEnable()
	{
		image = gameObject.GetComponent<Image>();
		StartCoroutine (Looper ());
	}
	
	IEnumerator Looper ()
	{
        while (this.gameObject.activeInHierarchy)
        {
            for (int i = 0; i < sprites.Length; i++)
            {
                image.sprite = sprites[i];
                yield return new WaitForSecondsRealtime(waitTime);
            }
            // This yield keeps an empty sprites array from spinning the while loop without ever
            // yielding, which would freeze the frame.
            yield return null;
        }
	}
}
