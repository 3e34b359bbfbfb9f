/*
 * Checks the game's rules by driving loaded scenes through the GameTest harness: Engine.Load opens
 * a scene by index, Run feeds scripted clicks, touches, swipes and waits, and Get, Find, Shown,
 * Text and Sprite read the result back. PlayerPrefs keys such as Coin, TypePlayer, LOCKn and
 * LIFELn are written before a scene loads, so its controllers start from them. PlayLevel and
 * Attack set up play, and CanvasController.isGameOverOrNext is static, so one test resets it
 * between two runs.
 */
using System.Text.RegularExpressions;
using Assets.Play.Scripts.ReadFile;
using Assets.Scripts.Select;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LevelFiles_ReadIntoEntriesThatFitTheFourZombies()
    {
        // Every level file from 0 to NUMB_LEVEL - 1 is read, and each entry must name zombie type
        // 0 to 3 with a positive count.
        for (int level = 0; level < SelectController.NUMB_LEVEL; level++)
            foreach (Enemy enemy in ReadJsonLevel.Read(level))
            {
                Assert.InRange(enemy.typeEnemy, 0, 3);
                Assert.True(enemy.numberEnemy > 0);
            }
    }

    [Fact]
    public void ScoreInformation_CountsStarsAtEachThresholdAndKeepsTheBestLife()
    {
        ScoreInformation score = new ScoreInformation();
        // Lives 19, 20, 50 and 70 give 0, 1, 2 and 3 stars, so the array index doubles as the
        // expected star count.
        int[] lives = { 19, 20, 50, 70 };
        for (int level = 0; level < lives.Length; level++)
        {
            score.SetLife(level, lives[level]);
            Assert.Equal(level, score.GetNumberStar(level));
        }
        // A worse life of 30 on level 3 leaves the stored 70 in place.
        score.SetLife(3, 30);
        Assert.Equal(70, score.GetLife(3));
    }

    [Fact]
    public void GamePreferences_UnlocksOnlyFromTheFurthestLevel()
    {
        GamePreferences preferences = GamePreferences.GetInstance();
        // Unlocking from level 3 while the furthest is 0 changes nothing, and two unlocks from 0
        // raise the max only to 1 without writing LOCK2.
        preferences.SetUnlockLevel(3);
        Assert.Equal(0, preferences.GetLevelMax());
        preferences.SetUnlockLevel(0);
        preferences.SetUnlockLevel(0);
        Assert.Equal(1, preferences.GetLevelMax());
        Assert.Equal(0, PlayerPrefs.GetInt("LOCK2", 0));
        // A lone LOCK3 with a gap at LOCK2 does not raise the max.
        PlayerPrefs.SetInt("LOCK3", 1);
        Assert.Equal(1, preferences.GetLevelMax());
        for (int i = 1; i <= SelectController.NUMB_LEVEL; i++)
            PlayerPrefs.SetInt("LOCK" + i, 1);
        // With every LOCK key set, the max reads 59.
        Assert.Equal(59, preferences.GetLevelMax());
    }

    [Fact]
    public void Shop_NeedsMoreCoinsThanThePriceAndKeepsTheOrder()
    {
        // At exactly 1000 coins the first item is refused, the count stays put and the Hand hint
        // shows; at 1001 the buy goes through and leaves 1.
        PlayerPrefs.SetInt("Coin", 1000);
        Engine.Load(2);
        Run("click BtnBuy0");
        Assert.Equal("1000", Text("TxtCoin"));
        Assert.True(Shown("Hand"));

        PlayerPrefs.SetInt("Coin", 1001);
        Engine.Load(2);
        Run("click BtnBuy0");
        Assert.Equal("1", Text("TxtCoin"));

        // With TypePlayer 2 only BtnBuy2 stays clickable; with 4, BtnBuy3 is off too.
        PlayerPrefs.SetInt("TypePlayer", 2);
        Engine.Load(2);
        Run("wait 0.1");
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(new[] { "BtnBuy0", "BtnBuy1", "BtnBuy2", "BtnBuy3" }, name => Get<UnityEngine.UI.Image>(name).raycastTarget));
        PlayerPrefs.SetInt("TypePlayer", 4);
        Engine.Load(2);
        Run("wait 0.1");
        Assert.False(Get<UnityEngine.UI.Image>("BtnBuy3").raycastTarget);
    }

    [Fact]
    public void MinusBlood_TakesLessWithEquipmentAndStartsOneGameOver()
    {
        TypePlayer[] types = { TypePlayer.Normal, TypePlayer.AddCloak, TypePlayer.AddHat, TypePlayer.AddArmor, TypePlayer.AddPunch };
        // Taking 7 from a full 100: Normal and AddPunch lose all 7, AddCloak loses 0.7 and AddHat
        // and AddArmor lose 1.4.
        float[] left = { 93, 99.3f, 98.6f, 98.6f, 93 };
        for (int i = 0; i < types.Length; i++)
        {
            PlayLevel(0);
            Get<Play>("Player").typePlayer = types[i];
            Run("wait 0.1");
            // Compared to three decimal places because the reduced damage is fractional.
            Assert.Equal(left[i], Get<CanvasController>("GameController").MinusBlood(7), 3);
        }
        Attack(20);
        Run("wait 0.1");
        Assert.True(Shown("PnGameOver"));
        // Exactly one "ad: " line in the captured output shows that the game-over path ran once.
        Assert.Single(Regex.Matches(output.ToString(), "ad: "));
    }

    [Fact]
    public void Continue_IsNotOfferedWithExactlyFourHundredCoins()
    {
        // At exactly 400 coins the game-over panel shows without the continue panel.
        PlayerPrefs.SetInt("Coin", 400);
        PlayLevel(0);
        Run("wait 0.1");
        Attack(15);
        Run("wait 1.1");
        Assert.True(Shown("PnGameOver"));
        Assert.False(Shown("PnContinue"));
    }

    [Fact]
    public void AddBlood_CapsHealthAtTheMaximum()
    {
        PlayLevel(0);
        Run("wait 0.1");
        CanvasController canvas = Get<CanvasController>("GameController");
        // 100 - 20 = 80, then 80 + 15 = 95, and the next 15 would reach 110 but stops at 100.
        canvas.MinusBlood(20);
        canvas.AddBlood(15);
        Assert.Equal(95, Health());
        canvas.AddBlood(15);
        Assert.Equal(100, Health());
    }

    [Fact]
    public void KillCounter_EndsTheLevelOnlyWhenNoGameOverCameFirst()
    {
        PlayLevel(0);
        Run("wait 0.1");
        // Game over comes first here, so reaching 2 / 2 kills does not open the next-level panel.
        Attack(15);
        Get<CanvasController>("GameController").MinusEnemyDie();
        Get<CanvasController>("GameController").MinusEnemyDie();
        Assert.Equal("2 / 2", Text("TxtEnemy"));
        Assert.False(Shown("PnNextLevel"));

        // The static flag survives the scene reload, so it is cleared before the second run.
        CanvasController.isGameOverOrNext = false;
        PlayLevel(0);
        Run("wait 0.1");
        Get<CanvasController>("GameController").MinusEnemyDie();
        Get<CanvasController>("GameController").MinusEnemyDie();
        // Clearing both kills before the lethal attack shows the next-level panel instead of game
        // over.
        Attack(15);
        Run("wait 1.1");
        Assert.True(Shown("PnNextLevel"));
        Assert.False(Shown("PnGameOver"));
    }

    [Fact]
    public void SetBloodEnemy_IgnoresHitsWhileStunned()
    {
        PlayLevel(0);
        // After the first touch, the second touch during the stun leaves the kill count at 0 / 2,
        // and only after TriggerCanAttack does a touch count.
        Run("wait 0.1", "click Hit", "touch Player Zombie1(Clone)", "touch Player Zombie1(Clone)");
        Assert.Equal("0 / 2", Text("TxtEnemy"));
        Run("call Zombie1(Clone) TriggerCanAttack", "touch Player Zombie1(Clone)");
        Assert.Equal("1 / 2", Text("TxtEnemy"));
    }

    [Fact]
    public void SpawnItem_DropsOnlyCoinsOnOverkillOrFromOneLifeZombies()
    {
        PlayLevel(0);
        Run("wait 0.1");
        EnemyControl zombie = Get<EnemyControl>("Zombie1(Clone)");
        // Damage 3 on the zombie and then damage 1 after Init with one life together leave 82
        // coins, with no hearts or powers.
        zombie.SetBloodEnemy(3, StatePlayer.Hit, Vector3.zero);
        for (int i = 0; i < 40; i++)
            zombie.SpawnItem();
        zombie.Init(PosAppear.Left, 1, 0, 1);
        zombie.SetBloodEnemy(1, StatePlayer.Hit, Vector3.zero);
        for (int i = 0; i < 40; i++)
            zombie.SpawnItem();
        int coins = 0;
        foreach (Transform item in Find("Prefabs").GetComponentsInChildren<Transform>())
            coins += item.name == "Coin(Clone)" ? 1 : 0;
        Assert.Equal(82, coins);
        Assert.False(Shown("Heart(Clone)") || Shown("Power(Clone)"));
    }

    [Fact]
    public void Pooling_ReusesInactiveObjectsAndGrowsWhenAllAreInUse()
    {
        PlayLevel(0);
        Run("wait 0.1");
        PoolingController pooling = Get<PoolingController>("GameController");
        // An active object is passed over, and once deactivated the same object is handed back.
        GameObject first = pooling.GetGoPooling(TypePooling.EnemyHit);
        first.SetActive(true);
        GameObject second = pooling.GetGoPooling(TypePooling.EnemyHit);
        Assert.NotSame(first, second);
        first.SetActive(false);
        Assert.Same(first, pooling.GetGoPooling(TypePooling.EnemyHit));
        // Two PlayerHit requests in a row also return distinct objects.
        Assert.NotSame(pooling.GetGoPooling(TypePooling.PlayerHit), pooling.GetGoPooling(TypePooling.PlayerHit));
    }

    [Fact]
    public void LevelSelect_RefillsPagesAndStaysWithinTheSixAndTakesOnlyLongHorizontalSwipes()
    {
        // Twenty-two levels are unlocked and level 21 holds a life of 75 before the select scene
        // loads.
        for (int i = 1; i <= 22; i++)
            PlayerPrefs.SetInt("LOCK" + i, 1);
        PlayerPrefs.SetInt("LIFEL21", 75);
        Engine.Load(1);
        Run("click Back", "click Back");
        // After two Back clicks, Cell1 shows level 2 with a white first star.
        Assert.Equal("2", Find("Cell1").GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
        Assert.Equal("starWhite", Find("Cell1").GetComponentsInChildren<UnityEngine.UI.Image>()[1].sprite.name);
        Run("click Back");
        Assert.Equal("buttonRed", Sprite("Dot0"));
        // A 20-pixel horizontal swipe and a vertical one leave the first page, but a 40-pixel
        // horizontal swipe moves to the second.
        Run("swipe 600 360 580 360", "swipe 600 300 600 500");
        Assert.Equal("buttonRed", Sprite("Dot0"));
        Run("swipe 600 360 560 360");
        Assert.Equal("buttonRed", Sprite("Dot1"));
        // Six Next clicks stop on Dot5, the last of the six pages.
        for (int i = 0; i < 6; i++)
            Run("click Next");
        Assert.Equal("buttonRed", Sprite("Dot5"));
    }
}
