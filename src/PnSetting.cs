/*
 * Settings panel that loads both saved volumes into sliders, applies the background volume live to
 * the object tagged BGMenu, and on Ok saves the normal volume and plays the closing animations
 * before TriggerAnimSetting hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PnSetting : MonoBehaviour
{
	private ManagerMusic managerMusic;
	public GameObject fade;
	private Animator animFade, animSetting;

	[SerializeField]
	private Slider slideMusicNormal, slideMusicBg;

	public AudioSource audioClick;
	private AudioSource audioBGMenu;

	void Start ()
	{
		managerMusic = ManagerMusic.GetInstance ();
		animSetting = gameObject.GetComponent<Animator> ();
		animFade = fade.GetComponent<Animator> ();

		slideMusicNormal.value = managerMusic.GetMusicNormal ();

		float setMusicBG = managerMusic.GetMusicBG ();

		// Needs an object tagged BGMenu with an AudioSource present when Start runs.
		audioBGMenu = GameObject.FindGameObjectWithTag ("BGMenu").GetComponent<AudioSource> ();
		slideMusicBg.value = setMusicBG;
		audioBGMenu.volume = setMusicBG;
		audioBGMenu.Play ();
	}

	public void Sound ()
	{
		managerMusic.SetMusicBG (slideMusicBg.value);
		audioBGMenu.volume = managerMusic.GetMusicBG ();
	}

	public void Ok ()
	{
		animFade.Play ("Out");
		animSetting.Play ("Out");
		// The normal volume is saved only here, while Sound saves the background volume on each
		// call.
		managerMusic.SetMusicNormal (slideMusicNormal.value);

		audioClick.volume = slideMusicNormal.value;
		audioClick.Play ();
	}


	public void TriggerAnimSetting ()
	{
		Time.timeScale = 1.0f;
		fade.SetActive (false);
		gameObject.SetActive (false);
	}

}
