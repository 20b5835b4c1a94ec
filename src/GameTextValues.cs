/*
 * Component whose Start and Update are empty, doing no per-frame work.
 */
using UnityEngine;
using TMPro;

public class GameTextValues : MonoBehaviour {

	void Start () {

	
	}
	

	void Update()
	{

	}
}
