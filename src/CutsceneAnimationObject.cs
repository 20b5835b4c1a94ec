using UnityEngine;

/// <summary>
/// Empty component, usable only as a marker on cutscene objects.
/// </summary>
public class CutsceneAnimationObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
