/*
 * Keeps one persistent audio manager with a music source and an effects source. The first instance
 * survives scene loads and later copies destroy themselves. Callers switch looping background
 * tracks, or fire one-shot sounds, through the static aud reference.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager aud;
	public AudioClip[] BGAudio;
	public AudioClip honkAudio;
	public AudioClip blipAudio;

	public AudioSource music;
	public AudioSource fx;
	public AudioClip titleMusic;
	public AudioClip levelWin;
	public AudioClip levelLose;
	public AudioClip mapMusic;
	
	void Awake()
	{
		//init Utils
		if(FindObjectOfType<GalriTraUtils>() == null)
		{
			GameObject GalriTra = new GameObject("Singletons");
			GalriTra.AddComponent<GalriTraUtils>();
			Instantiate(GalriTra);
		}
		
		// The first instance becomes the singleton and persists. Duplicates from reloaded scenes
		// are destroyed.
		if (aud == null)
		{
			DontDestroyOnLoad(gameObject);
			aud = this;
	
		}
		else if (aud != this)
		{
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start()
	{
		// Volumes are read from RALVENIXGameConstants and set on the singleton.
		aud.music.volume = RALVENIXGameConstants.music;
		aud.fx.volume = RALVENIXGameConstants.sfx;
	}

	//-----------------------------------------------------------------------
	// SWITCH BG MUSIC
	//-----------------------------------------------------------------------
	public void Title()
	{
		music.clip = titleMusic;
		music.loop = true;
		music.Play();
	}

	public void Map()
	{
		music.clip = mapMusic;
		music.loop = true;
		music.Play();
	}

	public void GameAudio()
	{
	// Even level numbers play BGAudio[1] and odd ones BGAudio[0]. For example, level 4 uses
	// BGAudio[1].
	if(RALVENIXGameConstants.startLevelNo%2 ==0)
		music.clip = BGAudio[1];
			else
				music.clip = BGAudio[0];

		music.loop = true;
		music.Play();
	}
	//-----------------------------------------------------------------------
	// FX AUDIO
	//-----------------------------------------------------------------------

	public void LevelWin()
	{
		// The clip plays on the music source, layered over the current track.
		music.PlayOneShot(levelWin);
	}

	public void LevelLose()
	{
		music.PlayOneShot(levelLose);
	}

	public void BlipAudio()
	{
		fx.PlayOneShot(blipAudio);
	}

	public void Honk()
	{
		fx.PlayOneShot(honkAudio);
	}

	//-----------------------------------------------------------------------
	// CHECKERS
	//-----------------------------------------------------------------------
	public bool isPlaying(string soundName)
	{
		// Matches only by the name of the assigned clip, not by whether the source is sounding.
		if (music.clip != null && music.clip.name == soundName)
			return true;
		else
			return false;
	}

	// Update is called once per frame
	void Update()
	{
	}

	public static void UpdateAudio()
	{
	}
}
