/*
 * Handles a quit-confirmation panel: Yes or No records the choice, plays both Out animations and a
 * click at the saved normal volume, and TriggerAnimExit later acts on that choice.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
	public GameObject fade;
	private Animator animFade, animExit;
	private int typeSelect;
	public AudioSource audioClick;
	private ManagerMusic managerMusic;

	void Start ()
	{
		animExit = gameObject.GetComponent<Animator> ();
		animFade = fade.GetComponent<Animator> ();
		managerMusic = ManagerMusic.GetInstance ();
	}

	public void Yes ()
	{
		typeSelect = 1;
		animFade.Play ("Out");
		animExit.Play ("Out");

		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();
	}

	public void No ()
	{
		typeSelect = 2;
		animFade.Play ("Out");
		animExit.Play ("Out");

		audioClick.volume = managerMusic.GetMusicNormal ();
		audioClick.Play ();
	}

	public void TriggerAnimExit ()
	{
		// Restores normal time speed; any choice other than 1, including the unset 0, only hides
		// the fade and this panel.
		Time.timeScale = 1.0f;
		if (typeSelect == 1) {
			Application.Quit ();
		} else {
			fade.SetActive (false);
			gameObject.SetActive (false);
		}
	}

}
