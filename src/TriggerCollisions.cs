using UnityEngine;

public class TriggerCollisions : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Logs on every trigger entered, whatever the collider.
	/// </summary>
	void OnTriggerEnter(Collider col) {

		Debug.Log("HIT SOMETHING");
	}
}
