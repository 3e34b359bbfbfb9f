/*
 * Plays the game scene's sounds from the AudioSource components on its own object: every source
 * but the last is a sound effect, and the last is the background track. Start reads the saved
 * effect and background volumes from ManagerMusic and applies them, so PlayMusic, StopMusic and
 * ChangeMusicBG rely on Start having run. Each effect KindMusic maps to a fixed source index from
 * 0 to 8, so the order of the components on the object is the mapping. ChangeMusicBG swaps the
 * background clip for game over or the next level.
 */
using UnityEngine;

public class MusicController : MonoBehaviour,IMusicController {


	private AudioSource[] audioSources;

	private ManagerMusic managerMusic;

	private float volumeMusicNormal;
	private float volumeMusicBg;


	private void Awake()
	{
		// delete bg music when load level game play
		Destroy(GameObject.FindGameObjectWithTag("BGMenu"));
	}

	private void Start () {
		
		audioSources = gameObject.GetComponents<AudioSource>();

		managerMusic = ManagerMusic.GetInstance();

		volumeMusicNormal = managerMusic.GetMusicNormal();

		volumeMusicBg = managerMusic.GetMusicBG();

		for(int i = 0; i < audioSources.Length - 1 ; i++)
		{
			audioSources[i].volume = volumeMusicNormal;
		}
		audioSources[audioSources.Length - 1].volume = volumeMusicBg;

		// With a background volume of 0 the track is never started.
		if(volumeMusicBg > 0)
		{
			audioSources[audioSources.Length - 1].Play();
		}

	
	}

	// method play music normal
	public void PlayMusic(KindMusic kindMusic)
	{
		// An effect plays only when the saved effect volume is above 0; a KindMusic outside these
		// nine cases does nothing.
		switch(kindMusic)
		{
		
			case KindMusic.PlayerBeAttacked :
				if(volumeMusicNormal > 0)
				{
					audioSources[0].Play();
					
				}
				break;

			case KindMusic.PlayerCollHit:
				if(volumeMusicNormal > 0)
				{
					audioSources[1].Play();
				}
				break;

			case KindMusic.PlayerCollJumpKick:
				if(volumeMusicNormal > 0)
				{
					audioSources[2].Play();
				}
				break;

			case KindMusic.PlayerCollKick :
				if(volumeMusicNormal > 0)
				{
					audioSources[3].Play ();
				}
				break;

			case KindMusic.PlayerDeath:
				if(volumeMusicNormal > 0)
				{
					audioSources[4].Play();
				}
				break;

			case KindMusic.PlayerThreatened :
				if(volumeMusicNormal > 0)
				{
					audioSources[5].Play ();
				}
				break;

			case KindMusic.PlayerJump:
				if(volumeMusicNormal > 0)
				{
					audioSources[6].Play ();
				}
				break;

			case KindMusic.PlayerCompoPrepare:
				if(volumeMusicNormal > 0)
				{
					audioSources[7].Play();
				}
				break;

			case KindMusic.PlayerCompoExplosion:
				if(volumeMusicNormal > 0)
				{
					audioSources[8].Play();
				}
				break;

		}

	}

	public void StopMusic(KindMusic kindMusic)
	{
		// Stopping does not check the volume, and KindMusic values not listed are ignored.
		switch(kindMusic)
		{
			
			case KindMusic.PlayerBeAttacked :
				audioSources[0].Stop ();
				break;

			case KindMusic.PlayerCollHit:
				audioSources[1].Stop ();
				break;
			
			case KindMusic.PlayerCollJumpKick:
				audioSources[2].Stop ();
				break;
			
			case KindMusic.PlayerCollKick :
				audioSources[3].Stop ();
				break;
			
			case KindMusic.PlayerDeath:
				audioSources[4].Stop ();
				break;
			
			case KindMusic.PlayerThreatened :
				audioSources[5].Stop ();
				break;

			case KindMusic.PlayerJump:
				audioSources[6].Stop ();
				break;
				
			case KindMusic.PlayerCompoPrepare:
				audioSources[7].Stop ();
				break;

			case KindMusic.PlayerCompoExplosion:
				audioSources[8].Stop ();
				break;
		}
	}

	// method change music bg gameover or next level
	public void ChangeMusicBG(KindMusic kindChange)
	{
		int indexLast  = audioSources.Length - 1;

		if(kindChange == KindMusic.GameOver)
		{
			
			// Both branches turn looping off so the new clip plays once; game over keeps the
			// current background volume.
			audioSources[indexLast].loop = false;
			audioSources[indexLast].clip = audioGameover;
			audioSources[indexLast].Play();
		}
		
		else if(kindChange == KindMusic.NextLevel)
		{
			
			audioSources[indexLast].loop = false;
			// The next-level clip plays at a tenth of the background volume, so 0.8 becomes 0.08.
			audioSources[indexLast].volume = 0.1f * volumeMusicBg;
			audioSources[indexLast].clip = audioNextLevel;
			audioSources[indexLast].Play();
		}
	}

	/// <summary>
	/// Clips set in the Inspector and used only by ChangeMusicBG.
	/// </summary>
	public AudioClip audioGameover;

	public AudioClip audioNextLevel;
}
