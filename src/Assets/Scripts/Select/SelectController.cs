/*
 * Level-selection screen that pages through sixty levels ten at a time, using two physical panels
 * that swap on and off screen by animation. Awake reads the highest unlocked level from
 * GamePreferences and shows the page holding it. A horizontal swipe, judged between mouse press
 * and release, calls Back or Next. These flip the centered panel, refill it through
 * SettingForPanel and move the page dot. SettingForPanel opens or locks each cell and sets its
 * label and stars from ScoreInformation. A cell handler turns its offset and the current page into
 * levelSelect, then fades out and loads scene 3 asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Assets.Scripts.Select
{
    public class SelectController : MonoBehaviour
    {
        /// <summary>
        /// Sixty levels split into pages of ten, so page indices run from 0 to 5 and Next stops at
        /// 60 / 10 - 1 = 5.
        /// </summary>
        public static readonly int NUMB_LEVEL = 60;
        public static readonly int NUMB_LEVEL_IN_A_PANEL = 10;
        [SerializeField]
        private Sprite levelUnlock;
        [SerializeField]
        private Sprite levelLock;
        [SerializeField]
        private Image[] viewPager;
        [SerializeField]
        private Sprite buttonRed;
        [SerializeField]
        private Sprite buttonBlue;
        [SerializeField]
        private GameObject panel0;
        [SerializeField]
        private GameObject panel1;

        private Animator animPanel0, animPanel1;
        private GamePreferences gamePreferences;

        /// <summary>
        /// Cells of both physical panels: SettingForPanel addresses panel 0's cells at 0 to 9 and
        /// panel 1's at 10 to 19.
        /// </summary>
        public GameObject[] levels;
        /// <summary>
        /// Which physical panel, 0 or 1, is centered on screen; Back and Next flip it on each page
        /// change.
        /// </summary>
        private byte panelInSence;
        /// <summary>
        /// Index of the page of ten levels now shown, from 0 to 5.
        /// </summary>
        private byte panelInGame;

        public static int levelSelect;
        /// <summary>
        /// Zero-based index of the highest unlocked level; for example, 13 unlocks the levels
        /// labeled 1 to 14.
        /// </summary>
        private int levelMax;
        /// <summary>
        /// Page that holds levelMax; pages before it are fully open and pages after it fully
        /// locked.
        /// </summary>
        private byte panelHaveLevelMax;

        private Vector2 fingerStartPos = Vector2.zero;

        private ManagerMusic managerMusic;
        private AudioSource audioClick;

        public GameObject goSelectLevel, goLoadLevel, cameraOthor;

        public Sprite starYellow, starWhite;
        private ScoreInformation scoreInformation;

        private void Awake()
        {
            panelInSence = 0;
            gamePreferences = GamePreferences.GetInstance();
            levelMax = gamePreferences.GetLevelMax();
            animPanel0 = panel0.GetComponent<Animator>();
            animPanel1 = panel1.GetComponent<Animator>();
            scoreInformation = new ScoreInformation();

            // Opens on the page holding levelMax, so 13 gives page 1 on panel 0, with panel 1
            // preset to the following, fully locked page.
            panelHaveLevelMax = (byte)(levelMax / NUMB_LEVEL_IN_A_PANEL);
            panelInGame = panelHaveLevelMax;
            TurnViewPager(panelInGame);
            SettingForPanel(0, panelHaveLevelMax);
            SettingForPanel(1, panelHaveLevelMax + 1);

            managerMusic = ManagerMusic.GetInstance();
            audioClick = gameObject.GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {
            // The press only records the start point; the swipe is judged once, in GetInput, when
            // the button is released.
            if (Input.GetMouseButtonDown(0))
            {
                fingerStartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            if (Input.GetMouseButtonUp(0))
            {
                GetInput();
            }
        }

        private bool GetInput()
        {
            Vector2 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Moves of 0.3 world units or less count as taps and are ignored, so clicking a cell
            // does not turn the page.
            if (Vector2.Distance(fingerStartPos, currentPos) > 0.3f)
            {
                int typeMove = -1;
                float x = fingerStartPos.x - currentPos.x;
                float y = fingerStartPos.y - currentPos.y;

                // The larger axis wins. x is start minus end, so a rightward swipe gives x < 0,
                // code 0 and Back, and a leftward one gives code 2 and Next; vertical codes 1 and
                // 3 fall through MoveByArrow unused.
                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    typeMove = x < 0 ? 0 : 2;
                }
                else
                {
                    typeMove = y < 0 ? 1 : 3;
                }
                MoveByArrow(typeMove);
            }

            // Always returns false; Update discards the result.
            return false;
        }

        private void MoveByArrow(int id)
        {
            switch (id)
            {
                case 0:
                    Back();
                    break;
                case 2:
                    Next();
                    break;
                default:
                    break;
            }
        }

        public void Menu()
        {
            audioClick.volume = managerMusic.GetMusicNormal();
            audioClick.Play();
            Application.LoadLevel(0);
        }

        public void Back()
        {
            audioClick.volume = managerMusic.GetMusicNormal();
            audioClick.Play();

            // On the first page nothing moves, though the click still sounds.
            if (panelInGame > 0)
            {
                panelInGame--;
                // The centered panel slides out to the right while the other enters from the left.
                // The arriving panel is then refilled with the new page, so two panel objects
                // cycle through all six pages.
                if (panelInSence == 0)
                {
                    panelInSence = 1;
                    animPanel0.Play("CenterToRight");
                    animPanel1.Play("LeftToCenter");
                }
                else
                {
                    panelInSence = 0;
                    animPanel0.Play("LeftToCenter");
                    animPanel1.Play("CenterToRight");
                }
                SettingForPanel(panelInSence, panelInGame);
                TurnViewPager(panelInGame);
            }
        }

        public void Next()
        {
            audioClick.volume = managerMusic.GetMusicNormal();
            audioClick.Play();

            // Past page 5 a swipe only plays the click.
            if (panelInGame < NUMB_LEVEL / NUMB_LEVEL_IN_A_PANEL - 1)
            {
                panelInGame++;
                if (panelInSence == 0)
                {
                    panelInSence = 1;
                    animPanel0.Play("CenterToLeft");
                    animPanel1.Play("RightToCenter");
                }
                else
                {
                    panelInSence = 0;
                    animPanel0.Play("RightToCenter");
                    animPanel1.Play("CenterToLeft");
                }
                SettingForPanel(panelInSence, panelInGame);
                TurnViewPager(panelInGame);
            }
        }

        /// <summary>
        /// Gives the dot at indexTurnOn the red sprite and every other dot the blue one; an index
        /// past the array leaves all dots blue.
        /// </summary>
        private void TurnViewPager(int indexTurnOn)
        {
            for (int i = 0; i < viewPager.Length; i++)
            {
                if (i == indexTurnOn)
                {
                    viewPager[i].sprite = buttonRed;
                }
                else
                {
                    viewPager[i].sprite = buttonBlue;
                }
            }
        }

        /// <summary>
        /// Fills one physical panel's ten cells with one page; cell is the panel's first slot in
        /// levels, cellInFact the page's first zero-based level.
        /// </summary>
        public void SettingForPanel(int indexPanelInSence, int indexPanelInGame)
        {
            int cell = indexPanelInSence * NUMB_LEVEL_IN_A_PANEL;
            int cellInFact = indexPanelInGame * NUMB_LEVEL_IN_A_PANEL;

            // On the page holding levelMax, offsets 0 through levelMax % 10 open and the rest
            // lock: levelMax 13 opens offsets 0 to 3, labeled 11 to 14, and locks 4 to 9.
            if (indexPanelInGame == panelHaveLevelMax)
            {
                for (int i = 0; i <= levelMax % NUMB_LEVEL_IN_A_PANEL; i++)
                {
                    OpenLevel(cell + i, cellInFact + i + 1);
                }

                for (int i = levelMax % NUMB_LEVEL_IN_A_PANEL + 1; i < NUMB_LEVEL_IN_A_PANEL; i++)
                {
                    LockLevel(cell + i);
                }
            }
            else if (indexPanelInGame > panelHaveLevelMax)
            {
                for (int i = 0; i < NUMB_LEVEL_IN_A_PANEL; i++)
                {
                    LockLevel(cell + i);
                }
            }
            else
            {
                for (int i = 0; i < NUMB_LEVEL_IN_A_PANEL; i++)
                {
                    OpenLevel(cell + i, cellInFact + i + 1);
                }
            }
        }

        /// <summary>
        /// Shows the lock sprite, turns off raycasts so the cell stops receiving clicks, hides the
        /// number label and whitens every star after the cell's own Image.
        /// </summary>
        private void LockLevel(int cell)
        {
            Image image = levels[cell].GetComponent<Image>();
            image.sprite = levelLock;
            image.raycastTarget = false;
            GameObject levelInText = levels[cell].transform.FindChild("level").gameObject;
            levelInText.SetActive(false);


            Image[] images = levels[cell].GetComponentsInChildren<Image>();
            for (int i = 1; i < images.Length; i++)
            {
                images[i].sprite = starWhite;
            }
        }

        /// <summary>
        /// cellInFact is the one-based level number written on the label.
        /// </summary>
        private void OpenLevel(int cell, int cellInFact)
        {
            Image image = levels[cell].GetComponent<Image>();
            image.sprite = levelUnlock;
            image.raycastTarget = true;
            GameObject levelInText = levels[cell].transform.FindChild("level").gameObject;
            levelInText.GetComponent<Text>().text = cellInFact + string.Empty;
            levelInText.SetActive(true);

            // Stars are looked up by the cell's own level: its one-based label less one.
            int countStar = scoreInformation.GetNumberStar(cellInFact - 1);
            Image[] images = levels[cell].GetComponentsInChildren<Image>();
            // Starts at 1 to skip the cell's own Image; stars past countStar turn white again, as
            // the panel may have shown another page.
            for (int i = 1; i < images.Length; i++)
            {
                images[i].sprite = i <= countStar ? starYellow : starWhite;
            }
        }

        /// <summary>
        /// Converts a cell offset on the current page into a zero-based level: offset 3 on page 2
        /// gives 23, the cell labeled 24. levelSelect is static, so it keeps its value after the
        /// scene changes.
        /// </summary>
        private void ActGeneralOfCell(int numOrderPanelInGame)
        {
            audioClick.volume = managerMusic.GetMusicNormal();
            audioClick.Play();
            levelSelect = numOrderPanelInGame + panelInGame * NUMB_LEVEL_IN_A_PANEL;
            StartCoroutine(DisplayLoadingScreen());
        }

        /// <summary>
        /// With allowSceneActivation off, scene 3 loads in the background while the switch waits.
        /// Time is checked every 0.5 s, so the wait ends near 3 s, because 2.5 s is still under
        /// 2.7.
        /// </summary>
        private IEnumerator DisplayLoadingScreen()
        {
            cameraOthor.GetComponent<PerspectiveSwitcher>().Fade();
            goSelectLevel.SetActive(false);

            goLoadLevel.SetActive(true);

            AsyncOperation async = Application.LoadLevelAsync(3);
            async.allowSceneActivation = false;

            float timeStart = Time.time;
            while (Time.time - timeStart < 2.7f)
            {

                yield return new WaitForSeconds(0.5f);
            }

            async.allowSceneActivation = true;

        }

        public void Cell0()
        {
            ActGeneralOfCell(0);
        }

        public void Cell01()
        {
            ActGeneralOfCell(1);
        }

        public void Cell02()
        {
            ActGeneralOfCell(2);
        }

        public void Cell03()
        {
            ActGeneralOfCell(3);
        }

        public void Cell04()
        {
            ActGeneralOfCell(4);
        }

        public void Cell05()
        {
            ActGeneralOfCell(5);
        }

        public void Cell06()
        {
            ActGeneralOfCell(6);
        }

        public void Cell07()
        {
            ActGeneralOfCell(7);
        }

        public void Cell08()
        {
            ActGeneralOfCell(8);
        }

        public void Cell09()
        {
            ActGeneralOfCell(9);
        }

        /// <summary>
        /// Cell10 to Cell19 pass the same offsets 0 to 9 as Cell0 to Cell09, because the level
        /// depends only on the offset and panelInGame, not on which physical panel holds the cell.
        /// </summary>
        public void Cell10()
        {
            ActGeneralOfCell(0);
        }

        public void Cell11()
        {
            ActGeneralOfCell(1);
        }

        public void Cell12()
        {
            ActGeneralOfCell(2);
        }

        public void Cell13()
        {
            ActGeneralOfCell(3);
        }

        public void Cell14()
        {
            ActGeneralOfCell(4);
        }

        public void Cell15()
        {
            ActGeneralOfCell(5);
        }

        public void Cell16()
        {
            ActGeneralOfCell(6);
        }

        public void Cell17()
        {
            ActGeneralOfCell(7);
        }

        public void Cell18()
        {
            ActGeneralOfCell(8);
        }

        public void Cell19()
        {
            ActGeneralOfCell(9);
        }
    }
}
