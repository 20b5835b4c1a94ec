using UnityEngine;

/// <summary>
/// The game's sounds and music. Each sound is a clip loaded from Resources "Audio/&lt;name&gt;" and
/// played through AudioManager; music, the street ambience, the riding loop and the game-over
/// timer loop each have their own looping source there. Music volume is the music option times
/// the fade factor set by SetVolume. Made on first use when the scene holds none.
/// </summary>
public class GameAudioController : MonoBehaviour
{
	private static GameAudioController s_Instance;

	private AudioSource m_Music;
	private AudioSource m_Ambient;
	private AudioSource m_Riding;
	private AudioSource m_Timer;
	private float m_MusicFade = 1f;

	public static GameAudioController Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameObject("GameAudioController").AddComponent<GameAudioController>();
			}
			return s_Instance;
		}
	}

	public AudioClip MenuBongoTry
	{
		get
		{
			return Clip("MenuBongoTry");
		}
	}

	public AudioClip WaterSplash
	{
		get
		{
			return Clip("WaterSplash");
		}
	}

	private void Awake()
	{
		s_Instance = this;
	}

	/// <summary>
	/// Keeps the looping sources at the option volumes, so a change in the options is heard at once.
	/// </summary>
	private void Update()
	{
		ApplyVolumes();
	}

	private void ApplyVolumes()
	{
		if (m_Music != null)
		{
			m_Music.volume = GameData.OptionMusicVolume * m_MusicFade;
		}
		if (m_Ambient != null)
		{
			m_Ambient.volume = GameData.OptionSoundVolume;
		}
		if (m_Riding != null)
		{
			m_Riding.volume = GameData.OptionSoundVolume;
		}
		if (m_Timer != null)
		{
			m_Timer.volume = GameData.OptionSoundVolume;
		}
	}

	private static AudioClip Clip(string name)
	{
		return Resources.Load("Audio/" + name, typeof(AudioClip)) as AudioClip;
	}

	private static void Play(string name)
	{
		AudioManager.Manager.PlaySound(Clip(name));
	}

	/// <summary>
	/// Starts the clip on a looping source (made on first use); a source already playing that clip
	/// goes on.
	/// </summary>
	private void StartLoop(ref AudioSource source, string name)
	{
		if (source == null)
		{
			source = AudioManager.Manager.CreateSource(true);
		}
		AudioClip clip = Clip(name);
		if (source.clip != clip || !source.isPlaying)
		{
			source.clip = clip;
			ApplyVolumes();
			source.Play();
		}
	}

	private static void StopLoop(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
		}
	}

	public static void PlayMainMusic()
	{
		Instance.m_MusicFade = 1f;
		Instance.StartLoop(ref Instance.m_Music, "MainMusic");
	}

	public static void PauseMusic()
	{
		if (Instance.m_Music != null)
		{
			Instance.m_Music.Pause();
		}
	}

	public static void ResumeMusic()
	{
		if (Instance.m_Music != null)
		{
			Instance.m_Music.UnPause();
		}
	}

	/// <summary>
	/// The music fade factor, 0 (silent) to 1 (the music option's volume).
	/// </summary>
	public static void SetVolume(float volume)
	{
		Instance.m_MusicFade = Mathf.Clamp(volume, 0f, 1f);
		Instance.ApplyVolumes();
	}

	public static void PlayAmbientStreet()
	{
		Instance.StartLoop(ref Instance.m_Ambient, "AmbientStreet");
	}

	/// <summary>
	/// Called every step: the riding loop sounds while the wheels are on the ground and the rider
	/// runs (grinding has its own loop); otherwise it stops.
	/// </summary>
	public static void PlayRiding(bool onGround, PlayerState state)
	{
		if (onGround && (state == PlayerState.Running || state == PlayerState.OnHill))
		{
			Instance.StartLoop(ref Instance.m_Riding, "Riding");
		}
		else if (onGround && state == PlayerState.Grinding)
		{
			Instance.StartLoop(ref Instance.m_Riding, "Grind");
		}
		else
		{
			StopLoop(Instance.m_Riding);
		}
	}

	public static void PlayGameOverTimer()
	{
		Instance.StartLoop(ref Instance.m_Timer, "GameOverTimer");
	}

	public static void StopGameOverTimer()
	{
		StopLoop(Instance.m_Timer);
	}

	public static void PlayCoin(bool fromCurve)
	{
		Play(fromCurve ? "CoinCurve" : "Coin");
	}

	public static void PlayLand(float timeInAir)
	{
		Play("Land");
	}

	public static void PlayObstacleHit(AGObstacleDefinition.HitSound hitSound)
	{
		Play("ObstacleHit" + hitSound);
	}

	public static void PlayBackUIClick()
	{
		Play("BackUIClick");
	}

	public static void PlayStandardUIClick()
	{
		Play("StandardUIClick");
	}

	public static void PlayMenuBack()
	{
		Play("MenuBack");
	}

	public static void PlayMenuForward()
	{
		Play("MenuForward");
	}

	public static void PlayMissionBack()
	{
		Play("MissionBack");
	}

	public static void PlayMissionForward()
	{
		Play("MissionForward");
	}

	public static void PlayCardFlipPop()
	{
		Play("CardFlipPop");
	}

	public static void PlayCardWhoosh()
	{
		Play("CardWhoosh");
	}

	public static void PlayCarSkid()
	{
		Play("CarSkid");
	}

	public static void PlayCountdown()
	{
		Play("Countdown");
	}

	public static void PlayCountdownGo()
	{
		Play("CountdownGo");
	}

	public static void PlayDeathRocketLand()
	{
		Play("DeathRocketLand");
	}

	public static void PlayDeathRocketStart()
	{
		Play("DeathRocketStart");
	}

	public static void PlayDodge()
	{
		Play("Dodge");
	}

	public static void PlayGliderClose()
	{
		Play("GliderClose");
	}

	public static void PlayGliderOpen()
	{
		Play("GliderOpen");
	}

	public static void PlayHelicopterRope()
	{
		Play("HelicopterRope");
	}

	public static void PlayHelmetEquip()
	{
		Play("HelmetEquip");
	}

	public static void PlayHelmetLost()
	{
		Play("HelmetLost");
	}

	public static void PlayHighScoreSting()
	{
		Play("HighScoreSting");
	}

	public static void PlayJump()
	{
		Play("Jump");
	}

	public static void PlayMagnetOff()
	{
		Play("MagnetOff");
	}

	public static void PlayMagnetOn()
	{
		Play("MagnetOn");
	}

	public static void PlayMegaRamp()
	{
		Play("MegaRamp");
	}

	public static void PlayMegaRampStart()
	{
		Play("MegaRampStart");
	}

	public static void PlayMysteryCardPickup()
	{
		Play("MysteryCardPickup");
	}

	public static void PlayPickupLetter()
	{
		Play("PickupLetter");
	}

	public static void PlayPowerupPickup()
	{
		Play("PowerupPickup");
	}

	public static void PlayShopUpgrade()
	{
		Play("ShopUpgrade");
	}

	public static void PlaySlide()
	{
		Play("Slide");
	}

	public static void PlaySpring()
	{
		Play("Spring");
	}
}
