/*
 * Shows the high-score screen after a run by spawning the character and bike used on that run,
 * riding them into view and displaying GameData.BestScore. Show destroys models left from an
 * earlier showing and loads assets on demand. It parents the bike under the character under
 * CharacterHolder and moves that hierarchy to layer 9. It then starts one coroutine that grows the
 * character in and one that fades the music back after a sting. Tap or back leads to the death
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuHighScore : IMenu
{
	public tk2dUIItem TapToContinue;
	public tk2dTextMesh HighScore;
	
	private Vector3 InitialPlayerPos;
	
	private GameObject m_PlayerObject;
	private GameObject m_PlayerBikeObject;
	public BMXCharaceBikeManager CharacterBikeManager;

	public GameObject CharacterHolder;


	void Start()
	{
		TapToContinue.OnClick += TapToContinueOnClick;
	}
	
	private void TapToContinueOnClick()
	{
		NMenuManager.Manager.OnDeathMenuShow(false);
	}
	
	public override void OnBackButtonPressed()
	{
		TapToContinueOnClick();	
	}
	
	public override void Show()
	{
		base.Show();
		
		if (m_PlayerObject != null)
		{
			Destroy(m_PlayerObject);
		}
		
		if (m_PlayerBikeObject != null)
		{
			Destroy(m_PlayerBikeObject);
		}

		CharacterBikeManager.ClearCharacters();
		// The skeleton is displayed using its menu model.
		if (GameData.CharacterUsedOnRun == BMXCharacterBikeIds.SKELETON)
		{
			// Each character or bike is loaded first when IsLoaded reports false, so ObjectData is
			// ready before Instantiate copies it.
			if (CharacterBikeManager.GetCharacter(BMXCharacterBikeIds.SKELETON_MENU, GameData.CharacterCostumeUsedOnRun).IsLoaded())
			{
				m_PlayerObject = GameObject.Instantiate(CharacterBikeManager.GetCharacter(BMXCharacterBikeIds.SKELETON_MENU, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
			else
			{
				CharacterBikeManager.GetCharacter(BMXCharacterBikeIds.SKELETON_MENU, GameData.CharacterCostumeUsedOnRun).Load();
				m_PlayerObject = GameObject.Instantiate(CharacterBikeManager.GetCharacter(BMXCharacterBikeIds.SKELETON_MENU, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
		}
		else
		{
			if (CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).IsLoaded())
			{
				m_PlayerObject = GameObject.Instantiate(CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
			else
			{
				CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).Load();
				m_PlayerObject = GameObject.Instantiate(CharacterBikeManager.GetCharacter(GameData.CharacterUsedOnRun, GameData.CharacterCostumeUsedOnRun).ObjectData);
			}
		}
 
		if (CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).IsLoaded())
		{
			m_PlayerBikeObject = GameObject.Instantiate(CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).ObjectData);
		}
		else
		{
			CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).Load();
			m_PlayerBikeObject = GameObject.Instantiate(CharacterBikeManager.GetBike(GameData.BikeUsedOnRun, GameData.BikeCostumeUsedOnRun).ObjectData);
		}			
		
		m_PlayerObject.transform.parent = CharacterHolder.transform;
		// Parenting the bike under the character makes the later move, rotation, scale and layer
		// change apply to both.
		m_PlayerBikeObject.transform.parent = m_PlayerObject.transform;
		
		m_PlayerObject.transform.localPosition = Vector3.zero;
		m_PlayerBikeObject.transform.localPosition = Vector3.zero;
		m_PlayerObject.transform.localRotation = Quaternion.Euler(new Vector3(0,31.3f,0));
		
		m_PlayerObject.GetComponent<Animation>().Play("Ride");
		m_PlayerBikeObject.GetComponent<Animation>().Play("Ride");
		
		MoveToLayer(m_PlayerObject.transform, 9);
		HighScore.text = GameData.BestScore + "";
		
		// The character starts at 0.1 scale, one unit left of the holder origin, for ScaleForward
		// to grow and slide it in.
		m_PlayerObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		InitialPlayerPos = m_PlayerObject.transform.localPosition;
		m_PlayerObject.transform.localPosition = m_PlayerObject.transform.localPosition + Vector3.left;
		StartCoroutine(ScaleForward());
		
		GameAudioController.PlayHighScoreSting();
		
		StartCoroutine(FadeInMusic());
	}
	
	private IEnumerator FadeInMusic()
	{
		float timeToWait = 2f;
		float t = 0f;
		// t advances only while the game isn't paused, so paused time doesn't count toward the
		// 2-second delay; disabling the menu ends the coroutine early.
		while (t < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				t += Time.deltaTime;	
			}
			
			if (this.isActiveAndEnabled == false)
			{
				yield break;	
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		// When music is muted, vol starts at 1 and the fade loop is skipped.
		float vol = 0f;
		if (this.isActiveAndEnabled == true)
		{
			if (AudioManager.MusicMuted == false)
			{		
				GameAudioController.ResumeMusic();
				GameAudioController.SetVolume(0f);
			}
			else
			{
				vol = 1f;
			}
			
			while (vol < 1f)
			{
				if (GameData.GameState != GameState.Pause)
				{
					// Rising by deltaTime/2 per frame, the volume goes from 0 to 1 over about 2
					// unpaused seconds.
					vol += Time.deltaTime / 2f;	
				}
				
				if (this.isActiveAndEnabled == false)
				{
					// Restoring full volume here keeps the music from staying partly faded if the
					// menu closes mid-fade.
					GameAudioController.SetVolume(1f);
					yield break;	
				}
				
				GameAudioController.SetVolume(vol);
				yield return new WaitForEndOfFrame();
			}
		}

		yield break;	
	}
	
	IEnumerator ScaleForward()
	{
		// Each frame closes a deltaTime share of the gap to 1.1 scale and a 1.2·deltaTime share of
		// the gap to position zero. The loop ends once x scale passes 1, so starting from 0.1 it
		// takes about 2.3 seconds. It also stops if the character object is destroyed.
		while(m_PlayerObject != null && m_PlayerObject.transform.localScale.x < 1f)
		{
			m_PlayerObject.transform.localPosition = Vector3.Lerp(m_PlayerObject.transform.localPosition, Vector3.zero, Time.deltaTime * 1.2f);
			m_PlayerObject.transform.localScale = Vector3.Lerp(m_PlayerObject.transform.localScale, Vector3.one * 1.1f, Time.deltaTime);
			yield return new WaitForEndOfFrame();	
		}
		yield break;
	}
	
	/// <summary>
	/// Recursion sets the layer on root and every descendant, since setting a GameObject's layer
	/// doesn't change its children's layers.
	/// </summary>
	void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
   		foreach(Transform child in root)
		{
			MoveToLayer(child, layer);
		}
	}
}
