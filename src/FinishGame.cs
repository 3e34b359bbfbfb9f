/*
 * Plays the level-complete screen: fireworks, then the panel animates in and a firefly flies along
 * an iTween path placed relative to the camera. Up to three stars then turn yellow one by one,
 * each with a sound and a particle effect. The star count comes from ScoreInformation for the
 * selected level. Next and Menu record the level as unlocked, clear
 * CanvasController.isGameOverOrNext and load a scene through LoadSence.
 */
using System.Collections;
using Assets.Scripts.Select;
using UnityEngine;
using UnityEngine.UI;

public class FinishGame : MonoBehaviour
{
    private Animator animFinish;
    public GameObject firework;
    public GameObject firefly;
    public GameObject starEffect;
    private AudioSource audioStar;

    public AudioClip[] clipStar;

    public Sprite spriteStarWhite;
    public Sprite spriteStarYellow;

    public Image[] iStar;

    public Transform tranCamera;

    private ScoreInformation scoreInformation;

    void Start()
    {
        animFinish = gameObject.GetComponent<Animator>();
        audioStar = gameObject.GetComponent<AudioSource>();
        audioStar.volume = ManagerMusic.GetInstance().GetMusicNormal();
        StartCoroutine(Finish());
    }

    IEnumerator Finish()
    {
        firework.SetActive(true);
        yield return new WaitForSeconds(2);
        animFinish.Play("In");

        yield return new WaitForSeconds(0.25f);

        var lsNodes = firefly.GetComponent<iTweenPath>().nodes;
        Vector3 posCamera = tranCamera.position;
        // Shifts each path node by the camera's x plus 0.5 and sets z to 0. The node list is
        // changed in place, and nodes 2, 4 and 6 are reused below as star positions, so the path
        // needs at least seven nodes.
        for (int i = 0; i < lsNodes.Count; i++)
        {
            Vector3 nodeC = lsNodes[i];
            lsNodes[i] = new Vector3(nodeC.x + posCamera.x + 0.5f, nodeC.y, 0);
        }

        firefly.SetActive(true);

        iTween.MoveTo(firefly, iTween.Hash("path", iTweenPath.GetPath("PathFireFly"), "time", 4, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);

        scoreInformation = new ScoreInformation();
        int numberStar = scoreInformation.GetNumberStar(SelectController.levelSelect);
        // Each star waits 0.8 s after the previous one; the sound and effect play for all three
        // stars, but only earned stars switch to the yellow sprite.
        if (numberStar > 0)
            iStar[0].sprite = spriteStarYellow;

        audioStar.Play();

        Instantiate(starEffect, lsNodes[2] + new Vector3(0.2f, -0.1f, 0), Quaternion.identity);

        yield return new WaitForSeconds(0.8f);
        if (numberStar > 1)
            iStar[1].sprite = spriteStarYellow;
        // The first star uses the source's default clip, and the next two use clipStar[0] and
        // clipStar[1].
        audioStar.clip = clipStar[0];
        audioStar.Play();
        Instantiate(starEffect, lsNodes[4] - new Vector3(0, 0.2f, 0), Quaternion.identity);

        yield return new WaitForSeconds(0.8f);
        if (numberStar > 2)
            iStar[2].sprite = spriteStarYellow;
        audioStar.clip = clipStar[1];
        audioStar.Play();

        Instantiate(starEffect, lsNodes[6] + new Vector3(0.2f, -0.2f, 0), Quaternion.identity);
    }

    public void Next()
    {
        animFinish.Play("Out");

        // The unlock is recorded for the level just played, before levelSelect moves on.
        GamePreferences.GetInstance().SetUnlockLevel(SelectController.levelSelect);

        // The last level has no next, so it is played again.
        if (SelectController.levelSelect < SelectController.NUMB_LEVEL - 1)
            SelectController.levelSelect++;
        CanvasController.isGameOverOrNext = false;
        // Reloads the current scene, where CanvasController shows the new levelSelect.
        StartCoroutine(LoadSence.GetInstance().LoadSynSence(Application.loadedLevel, ConstantValue.TIME_LOAD_SCENE));
    }

    public void Menu()
    {
        animFinish.Play("Out");

        GamePreferences.GetInstance().SetUnlockLevel(SelectController.levelSelect);

        SelectController.levelSelect++;
        CanvasController.isGameOverOrNext = false;
        // Loads scene 0 with levelSelect already advanced by one.
        StartCoroutine(LoadSence.GetInstance().LoadSynSence(0, ConstantValue.TIME_LOAD_SCENE));
    }
}
