using UnityEngine;

public class FlashSprite : MonoBehaviour
{
    public GameObject[] ButtonsToFlashBetween;
    public float TimeBetweenFlashes = 0.5f;
    private float timeSinceFlash = 0;
    private int currentFrame = 0;

    // Use this for initialization
    void Start()
    {
        // first disable all the objects
        for (int i = 0; i < ButtonsToFlashBetween.Length; i++)
        {
            ButtonsToFlashBetween[i].SetActive(false);
        }

        // turn on the first one
        ButtonsToFlashBetween[currentFrame].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // timeSinceFlash holds the time of the last switch. It starts at 0, so the first switch
        // comes after TimeBetweenFlashes seconds.
        if ((Time.time - timeSinceFlash) > TimeBetweenFlashes)
        {
            timeSinceFlash = Time.time;
            ButtonsToFlashBetween[currentFrame].SetActive(false);

            // Wraps back to the first object; with three objects the order is 0, 1, 2, 0.
            currentFrame = (currentFrame + 1) % ButtonsToFlashBetween.Length;

            ButtonsToFlashBetween[currentFrame].SetActive(true);
        }
    }
}
