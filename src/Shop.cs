/*
 * Shop screen selling four upgrades in a fixed order. The coin balance and purchase count are kept
 * in PlayerPrefs under "Coin" and "TypePlayer". Start enables only the buy button whose index
 * equals TypePlayer, so items can only be bought in sequence. Each Buy method charges its price if
 * the balance allows and starts the Buy coroutine, which passes the enabled state to the next
 * button. A refused purchase shows a hand and a fade panel for one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// kind of epuipment of player
/// </summary>
public class Shop : MonoBehaviour
{
    [SerializeField]
    private Button btnPlay;
    public Button[] btnBuy;
    public Sprite canBuy, cantBuy;

    private AudioSource audioClick;
    private ManagerMusic managerMusic;

    /// <summary>
    /// Prices for buy buttons 0 to 3, in the order they unlock.
    /// </summary>
    private static readonly int PRICE_IRON_PUNCH = 1000;
    private static readonly int PRICE_KICK_IRON = 3000;
    private static readonly int PRICE_STEEK_HAT = 5000;
    private static readonly int PRICE_CLOAK = 10000;

    private int coin;

    public Text txtCoin;
    public GameObject pnFade, hand;
    public Transform effectCoin;

    public Text[] txtPrice;
    public GameObject[] goCoin;

    private void Start()
    {
        managerMusic = ManagerMusic.GetInstance();
        audioClick = gameObject.GetComponent<AudioSource>();

        coin = PlayerPrefs.GetInt("Coin", 0);
        txtCoin.text = coin + string.Empty;

        // Count of items already bought; a value at or past btnBuy.Length leaves every button
        // disabled.
        int typeEquipmentMax = PlayerPrefs.GetInt("TypePlayer", 0);
        for (int i = 0; i < btnBuy.Length; i++)
        {
            if (i != typeEquipmentMax)
            {
                btnBuy[i].image.sprite = cantBuy;
                btnBuy[i].image.raycastTarget = false;
            }
            else
            {
                btnBuy[i].image.sprite = canBuy;
                btnBuy[i].image.raycastTarget = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the play button one degree per frame, so its speed follows the frame rate.
        btnPlay.transform.Rotate(new Vector3(0, 0, -1));
    }

    public void Play()
    {
        audioClick.volume = managerMusic.GetMusicNormal();
        audioClick.Play();

        StartCoroutine(LoadSence.GetInstance().LoadSynSence(1, 0.3f));
    }

    public void Menu()
    {
        audioClick.volume = managerMusic.GetMusicNormal();
        audioClick.Play();

        StartCoroutine(LoadSence.GetInstance().LoadSynSence(0, 0.1f));
    }

    /// <summary>
    /// Disables the bought button and enables the next one if it exists. It saves index + 1 so
    /// Start reopens at that next button, and hides the coin icon after half a second.
    /// </summary>
    private IEnumerator Buy(int index)
    {
        txtPrice[index].GetComponent<Animator>().Play("Float");

        effectCoin.position = goCoin[index].transform.position;
        effectCoin.gameObject.SetActive(true);

        btnBuy[index].image.sprite = cantBuy;
        btnBuy[index].image.raycastTarget = false;

        if (index + 1 < btnBuy.Length)
        {
            btnBuy[index + 1].image.sprite = canBuy;
            btnBuy[index + 1].image.raycastTarget = true;
        }

        PlayerPrefs.SetInt("TypePlayer", (index + 1));

        yield return new WaitForSeconds(0.5f);

        goCoin[index].SetActive(false);
    }

    public void BuyIronPunch()
    {
        // The test is strictly greater, so 1000 coins cannot buy the 1000 item. The new balance is
        // saved before the coroutine starts.
        if (coin > PRICE_IRON_PUNCH)
        {
            coin -= PRICE_IRON_PUNCH;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + string.Empty;

            StartCoroutine(Buy(0));
        }
        else
        {
            PriceError();
        }
    }

    public void BuyKickIron()
    {
        if (coin > PRICE_KICK_IRON)
        {
            coin -= PRICE_KICK_IRON;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + string.Empty;

            StartCoroutine(Buy(1));
        }
        else
        {
            PriceError();
        }
    }

    public void BuySteekHat()
    {
        if (coin > PRICE_STEEK_HAT)
        {
            coin -= PRICE_STEEK_HAT;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + string.Empty;

            StartCoroutine(Buy(2));
        }
        else
        {
            PriceError();
        }
    }

    public void BuyCloak()
    {
        if (coin > PRICE_CLOAK)
        {
            coin -= PRICE_CLOAK;
            PlayerPrefs.SetInt("Coin", coin);
            txtCoin.text = coin + string.Empty;

            StartCoroutine(Buy(3));
        }
        else
        {
            PriceError();
        }
    }

    /// <summary>
    /// Each refusal starts its own one-second StopHand timer, so with overlapping refusals the
    /// first timer to finish hides both objects.
    /// </summary>
    private void PriceError()
    {
        hand.SetActive(true);
        pnFade.SetActive(true);
        StartCoroutine(StopHand());
    }

    private IEnumerator StopHand()
    {
        yield return new WaitForSeconds(1);
        hand.SetActive(false);
        pnFade.SetActive(false);
    }
}
