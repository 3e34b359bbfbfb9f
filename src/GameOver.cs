/*
 * Plays the game-over screen: rain and its sound start at once, lightning sounds every 2.5 seconds
 * at a third of the normal music volume, and the panel animates in after 0.5 seconds. Exit and
 * RePlay clear CanvasController.isGameOverOrNext, then load scene 0 or reload the current scene.
 */
using System.Collections;
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public GameObject rain;
    public AudioSource lightning;

    public AudioSource audioClick;

    private ManagerMusic managerMusic;

    private int function = 0;

    private float tempVolume;

    // Use this for initialization
    void Start()
    {
        managerMusic = ManagerMusic.GetInstance();

        tempVolume = managerMusic.GetMusicNormal();

        audioClick.volume = tempVolume;

        StartCoroutine(Finish());
    }

    IEnumerator Finish()
    {
        rain.SetActive(true);
        AudioSource audioRain = rain.GetComponent<AudioSource>();
        audioRain.volume = tempVolume;
        audioRain.Play();

        StartCoroutine(SoundLighitning());

        yield return new WaitForSeconds(0.5f);

        gameObject.GetComponent<Animator>().Play("In");
    }

    IEnumerator SoundLighitning()
    {
        lightning.volume = tempVolume / 3;

        // Repeats for as long as this object lives; it is not stopped anywhere here.
        while (true)
        {
            lightning.Play();
            yield return new WaitForSeconds(2.5f);
        }
    }

    public void Exit()
    {
        CanvasController.isGameOverOrNext = false;

        audioClick.Play();

        Application.LoadLevel(0);
    }

    public void RePlay()
    {
        audioClick.Play();

        CanvasController.isGameOverOrNext = false;

        Application.LoadLevel(Application.loadedLevel);
    }
}
