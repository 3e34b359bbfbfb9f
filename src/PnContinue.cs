/*
 * Handles a yes/no continue panel: either button plays the click sound, stores the choice and
 * starts the fade and panel "Out" animations. AfterAnimation then acts on the choice, either
 * resuming the player and charging the continue cost in coins or starting the game-over sequence,
 * and hides the panel.
 */
using UnityEngine;

public class PnContinue : MonoBehaviour {
	public AudioSource audioClick;
	private ManagerMusic managerMusic;
	public CanvasController canvasController;
	public GameObject fade;
	private bool isChooseYes;

	void Start () {
		managerMusic = ManagerMusic.GetInstance();
	}
	
	public void Yes() {
		audioClick.volume = managerMusic.GetMusicNormal();
		audioClick.Play();
		isChooseYes = true;
		OperatorGeneral();
	}

	public void No() {
		audioClick.volume = managerMusic.GetMusicNormal();
		audioClick.Play();
		isChooseYes = false;
		OperatorGeneral();
	}

	private void OperatorGeneral() {
		fade.GetComponent<Animator>().Play("Out");
		gameObject.GetComponent<Animator>().Play("Out");
	}

	public void AfterAnimation() {
		if (isChooseYes) {
			GameObject.FindGameObjectWithTag("Player").GetComponent<Play>().Continue();
			canvasController.RunMinusCoin(CanvasController.COIN_TO_PLAY_AGAIN);
		} else {
			StartCoroutine(canvasController.GameOverAfterQuest());
		}
		CanvasController.isGameOverOrNext = false;
		fade.SetActive(false);
		gameObject.SetActive(false);
	}
}
