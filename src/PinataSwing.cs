/*
 * Rocks the object about its local z axis with a coroutine that runs from OnEnable until OnDisable
 * stops it.
 */
using System.Collections;
using UnityEngine;

public class PinataSwing : MonoBehaviour
{
    [SerializeField]
    private float maxSwingAngle = 4f;

    [SerializeField]
    private float swingSpeed = 2f;

	private bool swingLeft = true;

    void OnEnable()
    {
        StartCoroutine(Swing());
    }

    IEnumerator Swing()
    {
        // The x and y angles are read once, so only z changes.
        float x = gameObject.transform.localEulerAngles.x;
		float y = gameObject.transform.localEulerAngles.y;

        float z = 0;
        while (gameObject.activeInHierarchy)
        {
            // PingPong runs 0 to 1 and back, and SmoothStep eases this into 0 to 2×maxSwingAngle.
            // With the default of 4, z then spans -4 to +4 degrees.
            z = Mathf.SmoothStep(0, maxSwingAngle * 2, Mathf.PingPong(Time.time * swingSpeed, 1));
            gameObject.transform.localRotation = Quaternion.Euler(x, y, -maxSwingAngle + z);
            yield return null;
        }
        yield return null;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }
}
