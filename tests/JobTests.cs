/*
 * Plays each feature of the game end to end by passing scripted commands (click, touch, call,
 * wait, set, press, release, key, swipe) to the host and checking scene objects, PlayerPrefs,
 * animator states and audio sources. Each test builds on GameTest, whose constructor resets static
 * game state and starts the program with empty PlayerPrefs, and whose Dispose fails the test if
 * any exception was recorded. Saved values are written before the first wait or level load. Waits
 * are chosen to bracket the game's delays, so the check before a wait sees the state just before a
 * change and the check after it sees the state just after.
 */
using System;
using Assets.Scripts.Select;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the host's scenes.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Menu_PlaysTheKeptMusicAndLoadsTheLevelSelectAfterItsDelay()
    {
        // Written before the first wait; the test expects BGMenu to play at this saved MusicBG
        // volume.
        PlayerPrefs.SetFloat("MusicBG", 0.4f);
        Run("wait 0.5");
        AudioSource music = Get<AudioSource>("BGMenu");
        Assert.True(music.isPlaying);
        Assert.Equal(0.4f, music.volume);
        Assert.NotEqual(Vector3.zero, Find("BtnPlay").transform.position);
        // Sampled here and compared after another 0.6 s to show that the sword is moving.
        Vector3 sword = Find("LightSword").transform.position;
        Run("wait 0.6");
        Assert.False(Shown("Eyes"));
        Assert.NotEqual(sword, Find("LightSword").transform.position);

        // The click is followed by two waits: after 0.6 s the menu scene (0) is still loaded, and
        // after 0.2 s more the level select (1) is.
        Run("click BtnPlay", "wait 0.6");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        // Assert.Same checks that the menu music object carries over the scene change instead of a
        // new one being made.
        Assert.Same(music, Get<AudioSource>("BGMenu"));
    }

    [Fact]
    public void Settings_ShowTheSavedVolumesSaveThemAndCloseAtTheEndOfOut()
    {
        PlayerPrefs.SetFloat("MusicNormal", 0.8f);
        PlayerPrefs.SetFloat("MusicBG", 0.6f);
        Run("click BtnSetting", "wait 0.1");
        Assert.True(Shown("PnFade"));
        Assert.Equal(0.8f, Get<Slider>("MusicNormal").value);
        Assert.Equal(0.6f, Get<Slider>("MusicBg").value);

        // The slider is named MusicBg, but the value is expected under the PlayerPrefs key MusicBG
        // and on the menu music at once.
        Run("set MusicBg 0.3");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicBG", 1));
        Assert.Equal(0.3f, Get<AudioSource>("BGMenu").volume);

        Run("set MusicNormal 0.5", "click Ok");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicNormal", 1));
        Assert.True(Get<AudioSource>("PnSetting").isPlaying);
        Assert.Equal(0.5f, Get<AudioSource>("PnSetting").volume);
        // Ok only starts the Out animation; the panel closes on its animation event, called below.
        Assert.Equal("Out", Get<Animator>("PnSetting").state);

        // Time is stopped first, so the check after TriggerAnimSetting shows that the event sets
        // it back to 1.
        Time.timeScale = 0;
        Run("call PnSetting TriggerAnimSetting");
        Assert.False(Shown("PnSetting"));
        Assert.False(Shown("PnFade"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ExitDialog_NoClosesItAndYesQuitsAtTheEndOfOut()
    {
        Run("click BtnExit", "wait 0.1", "click No");
        Assert.Equal("Out", Get<Animator>("PnExit").state);
        // Same pattern as the settings panel: timeScale 0 before the event and 1 after it.
        Time.timeScale = 0;
        Run("call PnExit TriggerAnimExit");
        Assert.False(Shown("PnExit"));
        Assert.False(Shown("PnFade"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Engine.quitting);

        // Yes is also followed by the Out animation's event before quitting is checked.
        Run("click BtnExit", "wait 0.1", "click Yes", "call PnExit TriggerAnimExit");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void LevelSelect_OpensOnTheFurthestPageAndLoadsTheTappedLevel()
    {
        // Sets LOCK1 to LOCK22; the furthest page (Dot2) is then expected to show levels 22 and 23
        // in Cell1 and Cell2, with Cell3 locked.
        for (int i = 1; i <= 22; i++)
            PlayerPrefs.SetInt("LOCK" + i, 1);
        // The saved life of zero-based level 21, which Cell1 shows as 22; 75 is expected to light
        // all its stars, while Cell0 has no saved life and keeps a white star.
        PlayerPrefs.SetInt("LIFEL21", 75);
        Run("click BtnPlay", "wait 0.8");
        Assert.Equal("buttonRed", Sprite("Dot2"));
        Assert.Equal("22", Find("Cell1").GetComponentsInChildren<Text>()[0].text);
        Assert.Equal("23", Find("Cell2").GetComponentsInChildren<Text>()[0].text);
        // [1..] skips the cell's first Image so that only the star images are checked.
        Assert.All(Find("Cell1").GetComponentsInChildren<Image>()[1..], star => Assert.Equal("starYellow", star.sprite.name));
        Assert.Equal("starWhite", Find("Cell0").GetComponentsInChildren<Image>()[1].sprite.name);
        Assert.Equal("levelLock", Sprite("Cell3"));
        Assert.False(Find("Cell3").transform.FindChild("level").gameObject.activeSelf);
        // Clicking a locked cell must leave the level select scene (1) in place.
        Run("click Cell3");
        Assert.Equal(1, Application.loadedLevel);

        Run("click Next");
        Assert.Equal("buttonRed", Sprite("Dot3"));
        // A swipe to the right, from x 400 to 600, turns back one page, from Dot3 to Dot2.
        Run("swipe 400 360 600 360");
        Assert.Equal("buttonRed", Sprite("Dot2"));

        Run("click Cell1");
        // Cell1 on this page shows 22, stored zero-based as 21.
        Assert.Equal(21, SelectController.levelSelect);
        Assert.False(Shown("SelectLevel"));
        Assert.True(Shown("LoadLevel"));
        Run("wait 2.1");
        // One entry of the camera's projection is compared with a 60-degree, 16:9 perspective
        // matrix built the same way.
        Assert.Equal(Matrix4x4.Perspective(60, 16f / 9, 0.3f, 1000)[11], Camera.main.projectionMatrix[11]);
        // At 2.1 s the loading scene (1) is still up; one second later the level scene (3) is
        // loaded.
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("Lv : 22", Text("TxtLevel"));
    }

    [Fact]
    public void Shop_SellsOnlyTheNextUpgradeForMoreCoinsThanItsPrice()
    {
        // Buying upgrade 0 takes 1500 down to 500; before that, BtnBuy1 reacts to no click, not
        // even with the Hand hint.
        PlayerPrefs.SetInt("Coin", 1500);
        Run("click BtnShop", "wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal("1500", Text("TxtCoin"));
        Run("click BtnBuy1");
        Assert.False(Shown("Hand"));

        Run("click BtnBuy0", "wait 0.6");
        Assert.Equal("500", Text("TxtCoin"));
        Assert.Equal(500, PlayerPrefs.GetInt("Coin", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("TypePlayer", 0));
        Assert.Equal("Float", Get<Animator>("Price0").state);
        Assert.False(Shown("Coin0"));
        // The bought button stops taking clicks through its Image's raycastTarget, which the host
        // honours.
        Assert.False(Get<Image>("BtnBuy0").raycastTarget);
        Assert.Equal("canBuy", Sprite("BtnBuy1"));

        // With 500 coins BtnBuy1 shows canBuy, yet the click only brings up Hand and PnFade, both
        // gone again after a second.
        Run("click BtnBuy1");
        Assert.True(Shown("Hand") && Shown("PnFade"));
        Run("wait 1");
        Assert.False(Shown("Hand") || Shown("PnFade"));
        Assert.NotEqual(0, Find("BtnPlay").transform.rotation.eulerAngles.z);

        Run("click BtnPlay", "wait 0.4");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelStart_ShowsTheLevelAndSpawnsItsZombiesThenTheBoss()
    {
        PlayerPrefs.SetInt("Coin", 70);
        // Zero-based level 5 is shown as Lv : 6, with 4 zombies to kill and the saved 70 coins.
        PlayLevel(5);
        Run("wait 0.1");
        Assert.Equal("Lv : 6", Text("TxtLevel"));
        Assert.Equal("0 / 4", Text("TxtEnemy"));
        Assert.Equal("70", Text("TxtCoin"));
        Assert.Equal(100, Health());
        // Zombies arrive over time: one at 0.1 s, two after 2 s more, all four after 5 s more.
        Assert.Single(Zombies());
        Run("wait 2");
        Assert.Equal(2, Zombies().Count);
        Run("wait 5");
        Assert.Equal(4, Zombies().Count);
        // The fourth one, the boss, is expected at scale 2; Abs accepts either facing.
        Assert.Equal(2, Math.Abs(Zombies()[3].transform.localScale.x));
    }

    [Fact]
    public void PlayerControl_RunsSlowsJumpsAttacksAndTheViewFollows()
    {
        PlayLevel(0);
        Run("wait 0.1");
        Assert.True(Shown("ShatteredGround(Clone)") && Shown("SmokeHitPlayer(Clone)"));
        Transform player = Find("Player").transform;
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Run("press Right", "wait 1");
        // Facing right gives scale x +1.3; turning left later gives -1.3.
        Assert.Equal(1.3f, player.localScale.x);
        Assert.InRange(player.position.x, 4.5f, 5.5f);
        // The camera follows x exactly, and Bg1 moves at a tenth of the player's x in the opposite
        // direction, compared to one decimal place.
        Assert.Equal(player.position.x, Camera.main.transform.position.x);
        Assert.Equal(-player.position.x / 10, Find("Bg1").transform.position.x, 1);
        float running = body.velocity.x;
        Run("release Right");
        // Up to three 0.02 s frames are waited for the release to take effect.
        for (int frame = 0; frame < 3 && body.velocity.x == running; frame++)
            Run("wait 0.02");
        // One frame after release the speed has dropped by between 2 and 2.1, and 0.1 s later it
        // is 0.
        Assert.InRange(body.velocity.x, running - 2.1f, running - 2);
        Run("wait 0.1");
        Assert.Equal(0, body.velocity.x);

        Run("click Hit");
        Animator animator = Get<Animator>("Player");
        Assert.Equal(true, animator.values["CanHit"]);
        Assert.Equal(StatePlayer.Hit, Get<Play>("Player").GetStateAttack());
        Run("call Player EndHit", "press Left", "release Left", "click Top", "wait 0.2");
        Assert.Equal(-1.3f, player.localScale.x);
        // 0.2 s after Top the player is still above -1, that is, in the air.
        Assert.True(player.position.y > -1);
        Run("click Kick");
        Assert.Equal(StatePlayer.JumpKick, Get<Play>("Player").GetStateAttack());
        Assert.Equal(true, animator.values["isJumpKick"]);
        Run("wait 2");
        // Physics.Step puts a landing body exactly at the floor's y, so exact equality with -2
        // holds once the jump kick has landed.
        Assert.Equal(-2, player.position.y);
        Assert.Equal(false, animator.values["isJumpKick"]);
    }

    [Fact]
    public void Combat_HitsKillZombiesAndTheirAttacksHurtThePlayer()
    {
        PlayLevel(0);
        Run("wait 0.1", "click Hit", "touch Player Zombie1(Clone)", "wait 0.1");
        GameObject zombie = Find("Zombie1(Clone)");
        Assert.True(Shown("PlayerHit(Clone)"));
        Assert.True(Music(KindMusic.PlayerCollHit).isPlaying);
        // The Blood child stays hidden after a single hit.
        Assert.False(zombie.transform.FindChild("Blood").gameObject.activeSelf);
        // One hit fills the combo bar to 0.02, compared to four decimal places.
        Assert.Equal(0.02f, Get<Image>("CompoBar").fillAmount, 4);
        // TriggerCanAttack lets the second touch land; two hits kill Zombie1, so one of two is
        // counted.
        Run("call Zombie1(Clone) TriggerCanAttack", "touch Player Zombie1(Clone)");
        Assert.Equal("1 / 2", Text("TxtEnemy"));
        Run("call Zombie1(Clone) TriggerStartDie");
        Assert.True(Shown("EffectDieEnemy(Clone)"));
        // NameToLayer hands out a layer number on first use, so the test and the game get the same
        // number for EnemyDie1.
        Assert.Equal(LayerMask.NameToLayer("EnemyDie1"), zombie.transform.FindChild("CollWithGround").gameObject.layer);
        Run("call Zombie1(Clone) TriggerDie", "wait 1.9");
        Assert.True(zombie == null);

        zombie = Find("Zombie1(Clone)");
        Transform player = Find("Player").transform;
        // The next zombie walks toward the player: the sign of its x velocity matches the side the
        // player is on.
        Assert.Equal(Math.Sign(player.position.x - zombie.transform.position.x), Math.Sign(zombie.GetComponent<Rigidbody2D>().velocity.x));
        // The player is put one unit to its right; up to 600 frames of 0.02 s (12 s) are waited
        // for the zombie to set CanAttack.
        player.position = zombie.transform.position + new Vector3(1, 0, 0);
        for (int i = 0; i < 600 && !zombie.GetComponent<Animator>().values.ContainsKey("CanAttack"); i++)
            Run("wait 0.02");
        Run("touch Player Attack");
        // One zombie attack takes 7 from the full 100.
        Assert.Equal(93, Health());
        Assert.Equal(player, Find("EnemyKnock(Clone)").transform.parent);
        Assert.True(Math.Abs(Get<Rigidbody2D>("Player").velocity.x) > 10);
        // 14 more attacks of 7 each take the remaining 93 below zero.
        Attack(14);
        Assert.Equal(StatePlayer.Die, Get<Play>("Player").GetStateAttack());
        Assert.True(Music(KindMusic.PlayerDeath).isPlaying);
        Assert.Equal(true, Get<Animator>("Player").values["isDie"]);
    }

    [Fact]
    public void Items_DropLandAndAreTakenAfterASecond()
    {
        PlayLevel(0);
        Run("wait 0.1", "click Hit", "touch Player Zombie1(Clone)");
        GameObject coin = Find("Coin(Clone)");
        // The first touch takes nothing: 1.5 s later the coin count is still 0 and the landed coin
        // shows its shadow.
        Run("touch Coin(Clone) Player");
        Run("wait 1.5");
        Assert.Equal("0", Text("TxtCoin"));
        Assert.True(coin.transform.FindChild("Shadow").gameObject.activeSelf);
        Assert.Equal("clipDrop", coin.GetComponent<AudioSource>().clip.name);

        // After it has landed a touch takes it; the count shows 3 after 0.1 s and reaches 10,
        // which is saved, after 0.6 s.
        Run("touch Coin(Clone) Player", "wait 0.1");
        Assert.Equal("3", Text("TxtCoin"));
        Run("wait 0.5");
        Assert.Equal("10", Text("TxtCoin"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coin", 0));
        Run("call Number Trigger");
        Assert.False(coin.activeSelf);

        // Items are taken from the pool and placed by hand with Init, without a zombie dropping
        // them.
        GameObject power = Get<PoolingController>("GameController").GetGoPooling(TypePooling.Power);
        power.SetActive(true);
        power.GetComponent<Item>().Init(new Vector2(0, 0), TypeForce.Left);
        Run("wait 1.5", "touch Power(Clone) Player", "wait 0.3");
        // The power item raises the bar from 0.02, left by the earlier hit, to 0.12.
        Assert.Equal(0.12f, Get<Image>("CompoBar").fillAmount, 4);

        GameObject heart = Get<PoolingController>("GameController").GetGoPooling(TypePooling.Heart);
        heart.SetActive(true);
        heart.GetComponent<Item>().Init(new Vector2(0, 0), TypeForce.Right);
        // An untaken heart is fading by 6.4 s and inactive one second later.
        Run("wait 6.4");
        Assert.True(heart.GetComponentsInChildren<SpriteRenderer>()[0].color.a < 1);
        Run("wait 1");
        Assert.False(heart.activeSelf);
    }

    [Fact]
    public void Compo_ArmsWhenFullAndKillsEveryZombieOnScreen()
    {
        PlayLevel(2);
        Run("wait 2.1");
        // Filling the bar arms the combo: mouth sound, effect, hint hand, a clickable Compo image
        // and the saved FirstCompo flag.
        Get<CanvasController>("GameController").AddCompo(100);
        Run("wait 0.1");
        Assert.True(Shown("Mouth") && Shown("EffectCompo") && Shown("Hand"));
        Assert.True(Get<AudioSource>("Mouth").isPlaying);
        Assert.True(Get<Image>("Compo").raycastTarget);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstCompo", 0));
        Run("wait 2");
        Assert.False(Get<AudioSource>("Mouth").isPlaying);

        // Firing turns the combo off again: no clicks, no hand, an empty bar.
        Run("click Compo");
        Assert.False(Get<Image>("Compo").raycastTarget);
        Assert.False(Shown("Hand"));
        Assert.Equal(0, Get<Image>("CompoBar").fillAmount);
        Assert.Equal(Find("Player").transform, Find("PlayerCompoStart(Clone)").transform.parent);
        Run("wait 1");
        Assert.True(Shown("PlayerCompoExplo(Clone)"));
        // After one second the explosion has killed both zombies on screen, so 2 / 2 are counted.
        Assert.Equal("2 / 2", Text("TxtEnemy"));
        Run("wait 0.1");
        Assert.False(Shown("PlayerCompoStart(Clone)"));
    }

    [Fact]
    public void LevelComplete_SavesTheBestLifeShowsItsStarsAndNextLoadsTheNextLevel()
    {
        PlayLevel(0);
        Run("wait 0.1");
        // Seven attacks of 7 each leave 100 - 49 = 51, which is saved as the level's best life.
        Attack(7);
        Kill("Zombie1(Clone)");
        Run("wait 2");
        // The second zombie arrives during the 2 s wait.
        Kill("Zombie1(Clone)");
        Assert.Equal("2 / 2", Text("TxtEnemy"));
        Assert.Equal(51, PlayerPrefs.GetInt("LIFEL0", 0));
        Assert.True(Shown("Firework"));
        Assert.Equal("audioNextLevel", Music(KindMusic.Background).clip.name);
        Assert.True(Music(KindMusic.Background).isPlaying);
        Run("wait 2.1");
        Assert.Equal("In", Get<Animator>("PnNextLevel").state);
        Run("wait 0.3");
        Vector3 firefly = Find("Firefly").transform.position;
        Run("wait 3");
        Assert.NotEqual(firefly, Find("Firefly").transform.position);
        // A best life of 51 earns two of the three stars.
        Assert.Equal(new[] { "spriteStarYellow", "spriteStarYellow", "spriteStarWhite" }, new[] { Sprite("Star0"), Sprite("Star1"), Sprite("Star2") });

        Run("click FinishNext", "wait 0.8");
        // Next sets LOCK1 and loads zero-based level 1, shown as Lv : 2.
        Assert.Equal(1, PlayerPrefs.GetInt("LOCK1", 0));
        Assert.Equal("Lv : 2", Text("TxtLevel"));
        Assert.Equal("0 / 2", Text("TxtEnemy"));

        // On the last level, 59, MinusEnemyDie is called until the level ends (at most 100 calls);
        // Next is then expected to stay on Lv : 60.
        PlayLevel(59);
        Run("wait 0.1");
        for (int i = 0; i < 100 && !CanvasController.isGameOverOrNext; i++)
            Get<CanvasController>("GameController").MinusEnemyDie();
        Run("wait 5", "click FinishNext", "wait 0.8");
        Assert.Equal("Lv : 60", Text("TxtLevel"));
    }

    [Fact]
    public void GameOver_OffersOneContinueAboveFourHundredCoinsThenShowsGameOver()
    {
        // A continue takes 400 of the 500 coins, leaving the 100 checked below.
        PlayerPrefs.SetInt("Coin", 500);
        PlayLevel(0);
        Run("wait 0.1");
        // 15 attacks of 7 each (105) take the player from 100 to death; PnContinue appears only
        // after a further second.
        Attack(15);
        Assert.False(Shown("PnContinue"));
        Run("wait 1");
        Assert.True(Shown("PnContinue") && Shown("PnFade"));
        // The ad request is seen only in the console output that GameTest captures.
        Assert.Contains("ad: a full-screen ad was asked for", output.ToString());

        Run("click ContinueYes", "call PnContinue AfterAnimation");
        Assert.Equal("100", Text("TxtCoin"));
        Assert.Equal(100, PlayerPrefs.GetInt("Coin", 0));
        Assert.True(Shown("EffectContinue(Clone)"));
        Run("wait 1.6");
        Assert.False(Shown("EffectContinue(Clone)"));
        Assert.True(Health() > 90);

        Run("call Player EndJump");
        // The second death goes straight to PnGameOver and Rain, with no PnContinue.
        Attack(15);
        Run("wait 0.1");
        Assert.True(Shown("PnGameOver") && Shown("Rain"));
        Assert.False(Shown("PnContinue"));
        Assert.Equal("audioGameover", Music(KindMusic.Background).clip.name);
        Run("wait 3");
        Assert.True(Get<AudioSource>("Lightning").isPlaying);

        // Replay reloads the same level, Lv : 1, with its count reset.
        Run("click GameOverReplay", "wait 0.1");
        Assert.Equal("Lv : 1", Text("TxtLevel"));
        Assert.Equal("0 / 2", Text("TxtEnemy"));
    }

    [Fact]
    public void Pause_StopsTimeUntilNoAndNotOnceTheLevelHasEnded()
    {
        PlayLevel(0);
        // Escape and the Pause button both stop time; PauseNo with the exit event starts it again.
        Run("wait 0.1", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PnPause") && Shown("PnFade"));
        Run("click PauseNo", "call PnPause TriggerAnimExit");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PnPause"));
        Run("click Pause");
        Assert.Equal(0, Time.timeScale);
        Run("click PauseNo", "call PnPause TriggerAnimExit");

        // After the player dies, neither Escape nor Pause stops time or shows the panel.
        Attack(15);
        Run("key Escape", "click Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PnPause"));
    }

    [Fact]
    public void Sound_EachKindOnItsOwnSourceAtTheSavedVolumes()
    {
        PlayerPrefs.SetFloat("MusicNormal", 0.5f);
        PlayerPrefs.SetFloat("MusicBG", 0.25f);
        Run("wait 0.1");
        PlayLevel(0);
        Run("wait 0.1");
        Assert.False(Shown("BGMenu"));
        AudioSource[] sources = Find("MusicController").GetComponents<AudioSource>();
        // Ten sources: the first nine at MusicNormal 0.5, the last (index 9) the background music
        // at MusicBG 0.25.
        Assert.Equal(10, sources.Length);
        Assert.All(sources[..9], source => Assert.Equal(0.5f, source.volume));
        Assert.Equal(0.25f, sources[9].volume);
        Assert.True(sources[9].isPlaying);
        Assert.Equal(0.5f, Get<AudioSource>("GameController").volume);

        IMusicController music = Get<IMusicController>("MusicController");
        // PlayerJump plays on source 6 alone; its neighbour 5 stays silent.
        music.PlayMusic(KindMusic.PlayerJump);
        Assert.True(sources[6].isPlaying);
        Assert.False(sources[5].isPlaying);
        music.StopMusic(KindMusic.PlayerJump);
        Assert.False(sources[6].isPlaying);
        // Switching the background to GameOver swaps the clip on source 9 and turns off looping.
        music.ChangeMusicBG(KindMusic.GameOver);
        Assert.Equal("audioGameover", sources[9].clip.name);
        Assert.False(sources[9].loop);

        // Back in the menu scene, BGMenu is expected to play again.
        Engine.Load(0);
        Run("wait 0.1", "click BtnSetting", "wait 0.1");
        Assert.True(Get<AudioSource>("BGMenu").isPlaying);
    }

    [Fact]
    public void SceneEffects_SkullsDriftEffectsHideAndTheHandLoops()
    {
        PlayLevel(0);
        Run("wait 0.1");
        GameObject smoke = Find("SmokeHitPlayer(Clone)");
        Run("wait 30");
        // After 30 s the hit smoke has been hidden, and no SmokeHitEnemy is left under Prefabs.
        Assert.False(smoke.activeSelf);
        Transform pooled = Find("Prefabs").transform;
        Assert.Null(pooled.FindChild("SmokeHitEnemy(Clone)"));
        GameObject skull = pooled.FindChild("SoulSkullBlue(Clone)").gameObject;
        // Either sorting layer is accepted for the pooled skull.
        Assert.Contains(skull.GetComponent<Renderer>().sortingLayerName, new[] { "Bg", "Top" });

        GameObject hand = Get<CanvasController>("GameController").hand;
        hand.SetActive(true);
        Run("wait 0.3");
        // The hand swings back and forth: x between 2.3 and 2.6 after 0.3 s, then between 2 and
        // 2.2 after 0.5 s more.
        Assert.InRange(hand.transform.position.x, 2.3f, 2.6f);
        Run("wait 0.5");
        Assert.InRange(hand.transform.position.x, 2, 2.2f);
    }
}
