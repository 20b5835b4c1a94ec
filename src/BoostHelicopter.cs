/*
 * Runs the boost helicopter sequence: fly in, follow the player, then leave. A single helicopter
 * instance is kept parked far above the scene between uses. OnUpdate receives the player position
 * and state and starts coroutines in turn: FlyIn waits 1.5 seconds, then the next update starts
 * the chopper animation and HelicopterStop. HelicopterStop later sets stopHelicopter, so the
 * helicopter flies off and StopHeliTiles turns off boost tile spawning. Each timer holds still
 * while the game is paused and gives up once the game leaves the playing state, and OnStart resets
 * every flag for a new run.
 */
using System.Collections;
using UnityEngine;

public class BoostHelicopter : MonoBehaviour
{
	public GameObject HelicopterPrefab;
	Animation helicopterAnim;
	GameObject Helicopter;
	Vector3 distanceBack = new Vector3(0.0f, 5.0f, -10.0f);
	Vector3 endPoint = new Vector3(0.0f, 4.0f, 20.0f);
	Vector3 HelicopterOffset;
	Transform HelicopterTransform;
	bool canStartHelicopter = false;
	bool startedCoroutine = false;
	bool started = false;
	bool startedAnim = false;
	bool stopHelicopter = false;
	bool stopped = false;
	AudioSource heliSound;

	void Start()
	{
		// Spawned 1000 units up, out of view, and reused across runs; OnStart moves it back there
		// instead of creating another.
		Helicopter = Instantiate(HelicopterPrefab, Vector3.up * 1000.0f, Quaternion.identity) as GameObject;
		helicopterAnim = Helicopter.GetComponentInChildren<Animation>();
		heliSound = Helicopter.GetComponent<AudioSource>();
		HelicopterOffset = Vector3.zero;
		HelicopterTransform = Helicopter.transform;
		stopHelicopter = false;
		stopped = false;
	}

	public void OnStart()
	{
		startedCoroutine = false;
		canStartHelicopter = false;
		started = false;
		stopHelicopter = false;
		startedAnim = false;
		stopped = false;
		HelicopterOffset = Vector3.zero;
		Helicopter.transform.position = Vector3.up * 1000.0f;
	}

	IEnumerator StopHeliTiles()
	{
		float timeToWait = 1.5f;
		float t = 0.0f;

		while (t < timeToWait)
		{
			// Time only advances outside Pause, so pausing stretches the wait without cancelling
			// it.
			if (GameData.GameState != GameState.Pause)
				t += Time.deltaTime;

			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
				yield break;

			yield return new WaitForEndOfFrame();
		}

		GameData.SpawnBoostTiles = false;

		csGranRun.Instance.ClearUninitilized();
	}

	IEnumerator FlyIn()
	{
		float timeToWait= 1.5f;
		float t = 0.0f;

		while (t < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
				t += Time.deltaTime;

			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
				yield break;

			yield return new WaitForEndOfFrame();
		}
		canStartHelicopter = true;
	}

	IEnumerator HelicopterStop()
	{
		float timeToWait = 7.0f;
		float t = 0.0f;

		while (t < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
				t += Time.deltaTime;

			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
				yield break;

			yield return new WaitForEndOfFrame();
		}

		if(PlayerData.CompletedTutorial)
		{
			csGranRun.Instance.ClearUninitilized();
		}

		// t is not reset, so this second wait ends at 10 seconds in total, 3 seconds after the
		// first wait. The helicopter therefore leaves about 10 seconds after HelicopterStop
		// begins.
		timeToWait = 10.0f;

		while (t < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
				t += Time.deltaTime;

			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
				yield break;

			yield return new WaitForEndOfFrame();
		}

		GameData.HelicopterMod = 1.0f;
		stopHelicopter = true;
	}

	public void OnUpdate(Vector3 playerPos, float dt, ref PlayerState playerState, PlayerAnimation playerAnim)
	{
		if (heliSound != null)
		{
			if(AudioManager.SFXMuted)
				heliSound.enabled = false;
			else
				heliSound.enabled = true;
		}

		if (stopHelicopter)
		{
			if (!stopped)
			{
				// Guarded by stopped, so the player returns to running and StopHeliTiles starts
				// only once.
				playerState = PlayerState.Running;
				playerAnim.StopHelicopter();
				StartCoroutine(StopHeliTiles());
			}
			stopped = true;

			// Moves the helicopter along positive z at 100 times the run speed per second.
			HelicopterTransform.position = new Vector3(HelicopterTransform.position.x, HelicopterTransform.position.y, HelicopterTransform.position.z + (100.0f * dt * GameData.PlayerRunSpeed));
		}
		else
		{
			if (started)
			{
				if (!helicopterAnim.IsPlaying("Chopper_Idle") && !helicopterAnim.IsPlaying("Chopper"))
					helicopterAnim.Play("Chopper_Idle");

				HelicopterTransform.position = playerPos;

				// Eases the offset from distanceBack toward endPoint, closing 6*dt of the
				// remaining gap each frame; at 60 fps that is a tenth of the gap per frame.
				HelicopterOffset = Vector3.Lerp(HelicopterOffset, endPoint, dt * 6.0f);
				if(!startedAnim)
				{
					startedAnim = true;
					GameAudioController.PlayHelicopterRope();
					playerState = PlayerState.BoostHelicopterStart;
				}
			}
			else
			{
				if (canStartHelicopter)
				{
					HelicopterOffset = distanceBack;
					started = true;
					helicopterAnim.Rewind("Chopper");
					helicopterAnim.Play("Chopper");
					StartCoroutine(HelicopterStop());
					if(!startedAnim)
					{
						startedAnim = true;
						GameAudioController.PlayHelicopterRope();
						playerState = PlayerState.BoostHelicopterStart;
					}
				}
				else
				{
					// startedCoroutine keeps FlyIn from being restarted on every update during its
					// 1.5-second wait.
					if (!startedCoroutine)
					{
						startedCoroutine = true;
						StartCoroutine(FlyIn());
					}
				}
			}
		}
	}
}
