using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the game's audio sources: plays one-shot sounds, and pauses, resumes or stops every
/// source at once. Muting follows the sound and music options in GameData (0 is off). Made on
/// first use when the scene holds none.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager s_Manager;

	private readonly List<AudioSource> m_Sources = new List<AudioSource>();
	private AudioSource m_SoundSource;

	public static AudioManager Manager
	{
		get
		{
			if (s_Manager == null)
			{
				s_Manager = new GameObject("AudioManager").AddComponent<AudioManager>();
			}
			return s_Manager;
		}
	}

	public static bool MusicMuted
	{
		get
		{
			return GameData.OptionMusicVolume <= 0f;
		}
	}

	public static bool SFXMuted
	{
		get
		{
			return GameData.OptionSoundVolume <= 0f;
		}
	}

	/// <summary>
	/// True between PauseAll and the next ResumeAll or StopAll.
	/// </summary>
	public bool Paused { get; private set; }

	private void Awake()
	{
		s_Manager = this;
	}

	/// <summary>
	/// A new source on this object, so that PauseAll, ResumeAll and StopAll reach it.
	/// </summary>
	public AudioSource CreateSource(bool loop)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.loop = loop;
		m_Sources.Add(source);
		return source;
	}

	/// <summary>
	/// Plays the clip once at the sound option's volume; nothing while sound is off.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		if (SFXMuted || clip == null)
		{
			return;
		}
		if (m_SoundSource == null)
		{
			m_SoundSource = CreateSource(false);
		}
		m_SoundSource.PlayOneShot(clip, GameData.OptionSoundVolume);
	}

	public void PauseAll()
	{
		foreach (AudioSource source in m_Sources)
		{
			source.Pause();
		}
		Paused = true;
	}

	public void ResumeAll()
	{
		foreach (AudioSource source in m_Sources)
		{
			source.UnPause();
		}
		Paused = false;
	}

	public void StopAll()
	{
		foreach (AudioSource source in m_Sources)
		{
			source.Stop();
		}
		Paused = false;
	}
}
