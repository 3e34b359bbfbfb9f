using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	[SerializeField]
	private GameObject pnFade, pnSetting, pnExit;
	private AudioSource audioClick;
	public AudioSource audioMenu;
    private ManagerMusic managerMusic;
	/// <summary>
	/// Static, so it survives scene reloads: the kept menu music, null once it is destroyed.
	/// </summary>
	private static AudioSource audioMenuKept;

    void Start ()
	{   
		managerMusic = ManagerMusic.GetInstance ();
		audioClick = gameObject.GetComponent<AudioSource> ();
		if (audioMenuKept == null) {
			audioMenuKept = audioMenu;
			// Keeps the menu music playing across scene changes.
			DontDestroyOnLoad (audioMenu.gameObject);

			audioMenu.volume = managerMusic.GetMusicBG ();
			audioMenu.Play ();

		} else {
			// While a kept copy is left, drop this scene's copy so only the persistent music plays.
			DestroyImmediate (audioMenu.gameObject);
		}
	}

	public void Play ()
	{
		// The volume is read on every click so saved settings changes apply right away.
		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();
		StartCoroutine (LoadSence.GetInstance ().LoadSynSence (1,ConstantValue.TIME_LOAD_SCENE));
	}

	public void Shop ()
	{
		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();
		StartCoroutine (LoadSence.GetInstance ().LoadSynSence (2,0.1f));
	}

	public void Setting ()
	{
		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();

		pnFade.SetActive (true);
		pnSetting.SetActive (true);
	}

	public void Exit ()
	{
		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();

		pnFade.SetActive (true);
		pnExit.SetActive (true);
	}
}
