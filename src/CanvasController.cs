/*
 * Runs the in-game HUD and level flow: the blood bar, the compo bar with its button, the coin and
 * enemy counters, and the pause, continue, game-over and next-level panels. Other scripts report
 * events through MinusBlood, AddBlood, AddCoin, AddCompo and MinusEnemyDie, and each one updates
 * the stored value and starts a coroutine that animates the matching bar. The static
 * isGameOverOrNext flag is set by whichever comes first, blood reaching zero or the last enemy
 * dying, so only that event ends the level. The flag also blocks pausing until an end screen
 * clears it.
 */
using System.Collections;
using Assets.Scripts.Select;
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{

    #region Variable

    #region Pn manage

    public GameObject pnPlay;
    public GameObject pnNextLevel;
    public GameObject pnContinue;
    public GameObject pnGamOver;
    public GameObject pnPause;
    public GameObject pnFade;

    /// <summary>
    /// Static, so it keeps its value across scene loads; the FinishGame and GameOver screens set it
    /// back to false before loading a scene.
    /// </summary>
    public static bool isGameOverOrNext;

    /// <summary>
    /// Set the first time the continue panel is offered, so a second death in the same scene goes
    /// straight to game over.
    /// </summary>
    private bool isBought;

    #endregion

    #region Audio click

    private ManagerMusic managerMusic;
    private AudioSource audioClick;

    #endregion

    #region Blood and compo

    public static readonly float BLOOD_MAX = 100f;
    public static readonly float COMPO_MAX = 100f;
    /// <summary>
    /// Coins must exceed this, meaning 401 or more, for a death to offer the continue panel.
    /// </summary>
    public static readonly int COIN_TO_PLAY_AGAIN = 400;

    /// <summary>
    /// MinusBlood lets this drop below zero; AddBlood caps it at BLOOD_MAX.
    /// </summary>
    private float bloodCurrent;
    /// <summary>
    /// Raised by AddCompo up to COMPO_MAX and reset to 0 whenever SetupCompo(false) runs.
    /// </summary>
    private float compoCurrent;

    private GameObject play;
    private Play scriptPlay;
    private TypePlayer typePlayer;

    public Image iBlood;
    public Image iCompo;
    public Button btnCompo;

    public GameObject eye;
    public GameObject mouth;
    public GameObject effectCompo;
    private bool canBlink;
    /// <summary>
    /// Handles of the running coroutines, kept so SetupCompo can stop them; a non-null attentCompo
    /// marks the compo as armed.
    /// </summary>
    private IEnumerator blink;
    private IEnumerator attentCompo;

    private IMusicController musicController;

    private PoolingController poolingController;
    private ManagerEnemy managerZombie;

    #endregion

    #region Coin

    private int coin;
    public Text txtCoin;

    #endregion

    #region Play

    private int numberEnemyLevel;
    /// <summary>
    /// Enemies still alive; the display shows numberEnemyLevel minus this as kills.
    /// </summary>
    private int numberEnemyCurrent;
    public Text txtEnemy;

    public Text txtLevel;

    #endregion

    #region Scores

    private ScoreInformation scoreInformation;

    #endregion

    #region Syn

    private object syncObj;

    #endregion

    #region Hand tutorial

    public GameObject hand;

    #endregion

    #endregion

    #region Create/Destroy

    // Use this for initialization
    void Start()
    {
        syncObj = new object();

        managerMusic = ManagerMusic.GetInstance();
        audioClick = gameObject.GetComponent<AudioSource>();
        audioClick.volume = managerMusic.GetMusicNormal();
        audioClick.Play();
        play = GameObject.FindGameObjectWithTag("Player");
        scriptPlay = play.GetComponent<Play>();
        bloodCurrent = BLOOD_MAX;
        // The player type is read once here, and MinusBlood uses this cached value for damage
        // reduction.
        typePlayer = scriptPlay.GetTypePlayer();

        musicController = (GameObject.FindGameObjectWithTag("MusicController").GetComponent<IMusicController>());
        GameObject controllerMain = GameObject.FindGameObjectWithTag("GameController");
        poolingController = controllerMain.GetComponent<PoolingController>();
        managerZombie = controllerMain.GetComponent<ManagerEnemy>();

        // The coin balance persists in PlayerPrefs under "Coin" and starts at 0 if it was never
        // saved.
        coin = PlayerPrefs.GetInt("Coin", 0);

        txtCoin.text = coin + string.Empty;

        scoreInformation = new ScoreInformation();

        // levelSelect is zero-based, so index 0 is shown as "Lv : 1".
        txtLevel.text = "Lv : " + (SelectController.levelSelect + 1);

    }

    // Update is called once per frame
    void Update()
    {
        // Escape opens the pause panel, except after the level has ended.
        if (Input.GetKeyDown(KeyCode.Escape) && !isGameOverOrNext)
            PauseGame();
    }

    IEnumerator FinishGame()
    {
        // Stores the remaining blood as this level's life score, truncated to an int, before the
        // panels change.
        scoreInformation.SetLife(SelectController.levelSelect, (int)bloodCurrent);

        pnNextLevel.SetActive(true);
        pnPlay.GetComponent<Animator>().Play("Out");
        musicController.ChangeMusicBG(KindMusic.NextLevel);
        yield return new WaitForSeconds(2f);

        SetupCompo(false);
    }

    IEnumerator GameOver()
    {
        // Gives one continue offer per scene: with more than 400 coins and no earlier offer, the
        // continue panel fades in after 1 second; otherwise the game-over panel and music start at
        // once and the compo is disarmed 3 seconds later.
        if (coin > COIN_TO_PLAY_AGAIN && !isBought)
        {
            isBought = true;
            yield return new WaitForSeconds(1);
            pnContinue.SetActive(true);
            pnFade.SetActive(true);
            pnContinue.GetComponent<Animator>().Play("In");
            pnFade.GetComponent<Animator>().Play("In");
            MyAdvertisement.ShowFullNormal();
        }
        else
        {
            pnGamOver.SetActive(true);
            pnFade.SetActive(true);
            musicController.ChangeMusicBG(KindMusic.GameOver);
            pnPlay.GetComponent<Animator>().Play("Out");
            MyAdvertisement.ShowFullNormal();
            yield return new WaitForSeconds(3);

            SetupCompo(false);
        }
    }

    /// <summary>
    /// Game-over path with no continue offer, fade panel or ad; it does not set isGameOverOrNext
    /// itself, and callers start it with StartCoroutine.
    /// </summary>
    public IEnumerator GameOverAfterQuest()
    {
        pnGamOver.SetActive(true);

        musicController.ChangeMusicBG(KindMusic.GameOver);
        pnPlay.GetComponent<Animator>().Play("Out");

        yield return new WaitForSeconds(3f);

        SetupCompo(false);
    }

    #endregion

    #region System

    public void PauseGame()
    {

        if (isGameOverOrNext)
            return;

        audioClick.volume = managerMusic.GetMusicNormal();
        audioClick.Play();
        // With timeScale at 0, every WaitForSeconds in this class is held until timeScale is
        // raised again.
        Time.timeScale = 0;
        pnPause.SetActive(true);
        pnFade.SetActive(true);
        pnPause.GetComponent<Animator>().Play("In");
        pnFade.GetComponent<Animator>().Play("In");
    }

    // Return blood current
    public float MinusBlood(float valueMinus)
    {
        // Protective player types take only part of the damage: AddCloak 10%, AddHat and AddArmor
        // 20%, any other type the full amount; for example 30 damage with AddArmor removes 6.
        float numberMinus = valueMinus;
        switch (typePlayer)
        {
            case TypePlayer.AddCloak:
                numberMinus = valueMinus * 0.1f;
                break;
            case TypePlayer.AddHat:
            case TypePlayer.AddArmor:
                numberMinus = valueMinus * 0.2f;
                break;
        }

        // temp is the blood left after this hit and is what the method returns; the bar is given
        // the value from before the hit so it slides down from where it stands.
        float temp = bloodCurrent - numberMinus;

        DecreaseValue(iBlood, BLOOD_MAX, bloodCurrent, numberMinus);
        bloodCurrent -= numberMinus;

        // Only the first hit that brings blood to zero or below starts GameOver; later hits still
        // lower blood but do not end the level again.
        if (temp <= 0 && !isGameOverOrNext)
        {
            isGameOverOrNext = true;

            StartCoroutine(GameOver());
        }

        return temp;
    }

    public void AddBlood(float valueAdd)
    {
        // The bar animates the full valueAdd even when the stored value is capped: 30 added at 90
        // drives the fill toward 120/100, which Image.fillAmount clamps to full, while
        // bloodCurrent stops at 100.
        IncreaseValue(iBlood, BLOOD_MAX, bloodCurrent, valueAdd);

        if ((bloodCurrent + valueAdd) >= BLOOD_MAX)
        {
            bloodCurrent = BLOOD_MAX;
        }
        else
        {
            bloodCurrent += valueAdd;
        }
    }

    #endregion

    #region Coin

    public void AddCoin(int numberCoin)
    {
        StartCoroutine(RunAddCoin(numberCoin));
    }

    IEnumerator RunAddCoin(int numberAdd)
    {
        // Counts up one coin every 0.05 s, so 20 coins take about a second; the balance is saved
        // only after the count finishes.
        while (numberAdd > 0)
        {
            numberAdd--;
            coin++;
            txtCoin.text = coin + string.Empty;
            yield return new WaitForSeconds(0.05f);
        }

        PlayerPrefs.SetInt("Coin", coin);
    }

    public void RunMinusCoin(int numberMinus)
    {
        // Spends the coins and saves the new balance at once; if no enemies remain, it also starts
        // the finish sequence.
        coin -= numberMinus;
        txtCoin.text = coin + string.Empty;
        PlayerPrefs.SetInt("Coin", coin);

        if (numberEnemyCurrent == 0)
            StartCoroutine(FinishGame());
    }
    #endregion

    #region Enemy

    public void SetEnemyStart(int numberEnemy)
    {
        // Both counts are reset so the display reads "0 / n"; this is called before kills are
        // reported, so the last kill brings numberEnemyCurrent to exactly 0.
        numberEnemyLevel = numberEnemy;
        numberEnemyCurrent = numberEnemy;

        txtEnemy.text = 0 + " / " + numberEnemyLevel;
    }

    public void MinusEnemyDie()
    {
        numberEnemyCurrent--;

        // Kills over total: with 10 enemies and 7 left, the display shows "3 / 10".
        txtEnemy.text = (numberEnemyLevel - numberEnemyCurrent) + " / " + numberEnemyLevel;

        // The last kill ends the level only if blood has not ended it already.
        if (numberEnemyCurrent == 0 && !isGameOverOrNext)
        {
            isGameOverOrNext = true;

            StartCoroutine(FinishGame());
        }
    }

    #endregion

    #region Compo

    public void AddCompo(float valueAdd)
    {
        // Reaching COMPO_MAX arms the compo; adding more while already full calls SetupCompo(true)
        // again, which does not restart the blink or the mouth sound.
        IncreaseValue(iCompo, COMPO_MAX, compoCurrent, valueAdd);

        if (compoCurrent + valueAdd >= COMPO_MAX)
        {
            compoCurrent = COMPO_MAX;
            SetupCompo(true);
        }
        else
        {
            compoCurrent += valueAdd;
        }
    }

    IEnumerator Blink(GameObject eyes)
    {
        canBlink = true;

        // Double blink: off 0.1 s, on 0.1 s, off 0.1 s, then on for 1 s. canBlink is checked only
        // once per cycle.
        while (canBlink)
        {
            eyes.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            eyes.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            eyes.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            eyes.SetActive(true);
            yield return new WaitForSeconds(1f);
        }
    }

    public void Compo()
    {
        // SetupCompo(false) zeroes compoCurrent before DecreaseValue reads it, so the bar is
        // driven from 0 downward and shows empty at once.
        SetupCompo(false);
        DecreaseValue(iCompo, COMPO_MAX, compoCurrent, COMPO_MAX);
        StartCoroutine(CompoSequence());
    }

    private void SetupCompo(bool canCompo)
    {
        // Arming shows the mouth and effect and lets the button receive clicks; disarming hides
        // them, blocks clicks and resets the stored value.
        mouth.SetActive(canCompo);
        effectCompo.SetActive(canCompo);
        btnCompo.image.raycastTarget = canCompo;

        if (canCompo)
        {
            // The tutorial hand appears only once on this device, tracked by the FirstCompo key in
            // PlayerPrefs.
            if (PlayerPrefs.GetInt("FirstCompo", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstCompo", 1);
                hand.SetActive(true);
            }

            // Arming again while armed does not start another blink or restart the mouth sound.
            if (attentCompo == null)
            {
                blink = Blink(eye);
                StartCoroutine(blink);
                attentCompo = AttentCompo(mouth);
                StartCoroutine(attentCompo);
            }
        }
        else
        {
            if(hand.activeInHierarchy)
                hand.SetActive(false);
            compoCurrent = 0;
            canBlink = false;

            // Both coroutines are started together, so a non-null attentCompo means blink can be
            // stopped as well.
            if (attentCompo != null)
            {
                StopCoroutine(attentCompo);
                StopCoroutine(blink);
            }

            attentCompo = null;
        }
    }

    IEnumerator AttentCompo(GameObject mouth)
    {
        // Plays the mouth's audio at the normal music volume for 2 seconds, then stops it.
        AudioSource audioAttent = mouth.GetComponent<AudioSource>();
        audioAttent.volume = managerMusic.GetMusicNormal();
        audioAttent.Play();
        yield return new WaitForSeconds(2);
        audioAttent.Stop();
    }

    IEnumerator CompoSequence()
    {

        // Tells the player script to start its compo, then places a start effect 0.8 above the
        // player and parents it so it follows them; AutoDisable deactivates it later.
        scriptPlay.Compo();

        // The position is captured once, so the explosion below appears where the player stood
        // when the compo began.
        Vector3 posPlayer = play.transform.position;

        GameObject pooling = poolingController.GetGoPooling(TypePooling.PlayerCompoStart);
        pooling.transform.position = posPlayer + new Vector3(0, 0.8f, 0);
        pooling.transform.parent = play.transform;
        StartCoroutine(pooling.GetComponent<AutoDisable>().Disable());
        pooling.SetActive(true);

        yield return new WaitForSeconds(1f);

        pooling = poolingController.GetGoPooling(TypePooling.PlayerCompoExplo);
        // The explosion keeps its own pooled z; every enemy is then killed through ManagerEnemy.
        pooling.transform.position = posPlayer + new Vector3(0, 0.2f, pooling.transform.position.z);
        pooling.SetActive(true);

        managerZombie.SetAllZombieDie();
    }

    #endregion

    #region Process

    public void DecreaseValue(Image iProgess, float valueMax, float valueCurrent, float valueDecrease)
    {
        // Each call starts a separate coroutine, so overlapping hits animate at the same time,
        // each one from the value it was given.
        StartCoroutine(Decrease(iProgess, valueMax, valueCurrent, valueDecrease));
    }

    public void IncreaseValue(Image iProgess, float valueMax, float valueCurrent, float valueIncrease)
    {
        StartCoroutine(Increase(iProgess, valueMax, valueCurrent, valueIncrease));
    }

    IEnumerator Decrease(Image iProgess, float valueMax, float valueCurrent, float valueDecrease)
    {
        lock (syncObj)
        {
            // Steps 0.5 per frame, so a decrease of 6 takes 12 frames. Amounts that are not a
            // multiple of 0.5 round up to the next step, so 0.2 still moves the fill by 0.5.
            while (valueDecrease > 0)
            {
                valueDecrease -= 0.5f;
                valueCurrent -= 0.5f;

                iProgess.fillAmount = valueCurrent / valueMax;
                yield return null;
            }
        }
    }

    IEnumerator Increase(Image iProgess, float valueMax, float valueCurrent, float valueIncrease)
    {
        lock (syncObj)
        {
            // Steps 1 per frame, so adding 15 takes 15 frames; fractional amounts round up to a
            // whole step.
            while (valueIncrease > 0)
            {
                valueIncrease--;
                valueCurrent++;

                iProgess.fillAmount = valueCurrent / valueMax;
                yield return null;
            }
        }
    }
    #endregion
}
