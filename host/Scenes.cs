/*
 * Builds the four scenes in code and registers them with the engine under indices 0 to 3: menu,
 * level select, shop and play. Each builder makes GameObjects through the small helpers at the end
 * and wires the game scripts' fields, public ones by assignment and non-public ones by name
 * through Set. Controls get a Press whose down action, and for held controls also up, is a script
 * method that Host.Act calls. Panels and some effects start inactive, so they are invisible to
 * Host.Find and the frame loop until a script switches them on. Objects passed to Prefab are
 * marked with MakePrefab and stored in the scripts' prefab fields.
 */
using System;
using System.Reflection;
using Assets.Scripts.Select;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A control a player presses: a button's click, a held control's down and up, a slider's change.
/// </summary>
public class Press : Component
{
    /// <summary>
    /// Either action may be null; Act tests each before calling it. A slider keeps its change
    /// handler in down.
    /// </summary>
    public Action down, up;
}

/// <summary>
/// Builds each scene in code, as the engine would from its scene file: the objects, components and
/// wired fields that the scripts read. Sprites and clips are blank, named after their fields. No
/// game rule lives here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start calls this after Engine.Reset and before loading scene 0. Registering again
    /// replaces the entries, because Add assigns by key.
    /// </summary>
    public static void Register()
    {
        Add(0, MenuScene);
        Add(1, SelectScene);
        Add(2, ShopScene);
        Add(3, PlayScene);
    }

    private static void Add(int index, Action build)
    {
        // Engine.Load runs this with building set, so activation notices wait until the whole
        // scene exists; the scene number is printed before anything is built.
        Engine.scenes[index] = () =>
        {
            Console.WriteLine("scene " + index);
            build();
        };
    }

    private static void MenuScene()
    {
        Camera();
        GameObject bgMenu = Go("BGMenu");
        bgMenu.tag = "BGMenu";
        AudioSource audioMenu = Audio(bgMenu, "audioMenu");
        audioMenu.loop = true;
        // One fade panel is shared by the settings panel, the exit panel and the menu.
        GameObject fade = Panel("PnFade");

        // Panels start inactive, with an Animator, through Panel.
        GameObject goSetting = Panel("PnSetting");
        PnSetting pnSetting = goSetting.AddComponent<PnSetting>();
        pnSetting.fade = fade;
        pnSetting.audioClick = Audio(goSetting, "audioClick");
        // The music slider has no change action, so "set MusicNormal" only writes its value; only
        // the background slider calls Sound.
        Set(pnSetting, "slideMusicNormal", Slider("MusicNormal", goSetting, null));
        Set(pnSetting, "slideMusicBg", Slider("MusicBg", goSetting, pnSetting.Sound));
        Button("Ok", goSetting, pnSetting.Ok);

        GameObject goExit = Panel("PnExit");
        Exit pnExit = goExit.AddComponent<Exit>();
        pnExit.fade = fade;
        pnExit.audioClick = Audio(goExit, "audioClick");
        Button("Yes", goExit, pnExit.Yes);
        Button("No", goExit, pnExit.No);

        GameObject goMenu = Go("Menu");
        Menu menu = goMenu.AddComponent<Menu>();
        Audio(goMenu, "audioClick");
        Set(menu, "pnFade", fade);
        Set(menu, "pnSetting", goSetting);
        Set(menu, "pnExit", goExit);
        menu.audioMenu = audioMenu;

        // BtnPlay is a root button that also carries the Earthquake script, configured through its
        // public fields.
        Earthquake earthquake = Button("BtnPlay", null, menu.Play).AddComponent<Earthquake>();
        earthquake.shakeAmount = 0.02f;
        earthquake.offsetRestartX = 0.1f;
        earthquake.timeEarthquake = 1;
        earthquake.timeNotEarthquake = 2;
        Button("BtnShop", null, menu.Shop);
        Button("BtnSetting", null, menu.Setting);
        Button("BtnExit", null, menu.Exit);

        GameObject goStickman = Go("Stickman");
        goStickman.AddComponent<Stickman>().eyes = Go("Eyes", goStickman);
        GameObject goEye = Go("EyePrecious");
        goEye.AddComponent<EyePrecious>();
        goEye.AddComponent<SpriteRenderer>().sprite = new Sprite("spriteEye");
        GameObject goSword = Go("LightSword");
        // LightStart is a separate root at (-4, 1); the sword reads only its transform.
        goSword.AddComponent<LightSword>().tranLightStart = At(Go("LightStart"), -4, 1).transform;
        // The path runs through four nodes, from (-2, 2) to (4, 1), under the name PathLight.
        Path(goSword, "PathLight", new Vector3(-2, 2, 0), new Vector3(0, 1.5f, 0), new Vector3(2, 2, 0), new Vector3(4, 1, 0));
    }

    private static void SelectScene()
    {
        Camera();
        GameObject goController = Go("SelectController");
        SelectController select = goController.AddComponent<SelectController>();
        Audio(goController, "audioClick");
        GameObject goSelect = Go("SelectLevel");
        // These sprite fields are non-public, so Set assigns them by name; the star sprites are
        // public and are assigned directly.
        Set(select, "levelUnlock", new Sprite("levelUnlock"));
        Set(select, "levelLock", new Sprite("levelLock"));
        Set(select, "buttonRed", new Sprite("buttonRed"));
        Set(select, "buttonBlue", new Sprite("buttonBlue"));
        select.starYellow = new Sprite("starYellow");
        select.starWhite = new Sprite("starWhite");
        // Six page dots, Dot0 to Dot5, are Images under SelectLevel.
        Image[] viewPager = new Image[6];
        for (int i = 0; i < viewPager.Length; i++)
            viewPager[i] = Go("Dot" + i, goSelect).AddComponent<Image>();
        Set(select, "viewPager", viewPager);

        // Twenty levels are split over two panels of ten. Cell index i = p * 10 + c, so the fourth
        // cell of Panel1 is Cell13.
        select.levels = new GameObject[20];
        for (int p = 0; p < 2; p++)
        {
            GameObject panel = Go("Panel" + p, goSelect);
            panel.AddComponent<Animator>();
            Set(select, "panel" + p, panel);
            for (int c = 0; c < 10; c++)
            {
                int i = p * 10 + c;
                // The handler name is "Cell0" for index 0, "Cell01" to "Cell09" for 1 to 9, and
                // "Cell10" to "Cell19" after that. GetMethod with only a name finds public
                // methods.
                MethodInfo handler = typeof(SelectController).GetMethod(i == 0 ? "Cell0" : i < 10 ? "Cell0" + i : "Cell" + i);
                // handler is declared inside the loop, so each cell's lambda captures its own
                // method. The call goes through reflection, and Engine.Guard unwraps the
                // TargetInvocationException it throws.
                GameObject cell = Button("Cell" + i, panel, () => handler.Invoke(select, null));
                Go("level", cell).AddComponent<Text>();
                for (int s = 0; s < 3; s++)
                    Go("Star" + s, cell).AddComponent<Image>().sprite = select.starWhite;
                select.levels[i] = cell;
            }
        }
        Button("Next", goSelect, select.Next);
        Button("Back", goSelect, select.Back);
        Button("Menu", goSelect, select.Menu);
        select.goSelectLevel = goSelect;
        // LoadLevel is an inactive root that the controller holds.
        select.goLoadLevel = Go("LoadLevel", null, false);
        // CameraOther carries a Camera, MatrixBlender and PerspectiveSwitcher, and is stored in
        // the field cameraOthor.
        select.cameraOthor = Go("CameraOther");
        select.cameraOthor.AddComponent<Camera>();
        select.cameraOthor.AddComponent<MatrixBlender>();
        select.cameraOthor.AddComponent<PerspectiveSwitcher>();
    }

    private static void ShopScene()
    {
        Camera();
        GameObject goShop = Go("Shop");
        Shop shop = goShop.AddComponent<Shop>();
        Audio(goShop, "audioClick");
        // btnPlay is non-public and holds the Button component, not its GameObject.
        Set(shop, "btnPlay", Button("BtnPlay", null, shop.Play).GetComponent<Button>());
        Button("BtnMenu", null, shop.Menu);
        // buys and prices are parallel arrays: index i wires BtnBuy i, Price i and Coin i, so
        // BtnBuy2 calls BuySteekHat and shows "5000".
        Action[] buys = { shop.BuyIronPunch, shop.BuyKickIron, shop.BuySteekHat, shop.BuyCloak };
        string[] prices = { "1000", "3000", "5000", "10000" };
        shop.btnBuy = new Button[4];
        shop.txtPrice = new Text[4];
        shop.goCoin = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject goBuy = Button("BtnBuy" + i, null, buys[i]);
            shop.btnBuy[i] = goBuy.GetComponent<Button>();
            shop.txtPrice[i] = Text("Price" + i, goBuy);
            shop.txtPrice[i].text = prices[i];
            // Each price text also gets an Animator on its own object.
            shop.txtPrice[i].gameObject.AddComponent<Animator>();
            shop.goCoin[i] = Go("Coin" + i, goBuy);
        }
        shop.canBuy = new Sprite("canBuy");
        shop.cantBuy = new Sprite("cantBuy");
        shop.txtCoin = Text("TxtCoin", null);
        // The fade, hand and coin effect start as inactive roots.
        shop.pnFade = Go("PnFade", null, false);
        shop.hand = Go("Hand", null, false);
        shop.effectCoin = Go("EffectCoin", null, false).transform;
    }

    private static void PlayScene()
    {
        GameObject goCamera = Camera();
        goCamera.AddComponent<CameraController>().spriteGround = new Sprite("spriteGround", 40, 10);
        // The ground is tagged and layered "Ground" and sits at y = -2, where the player also
        // starts.
        GameObject ground = At(Go("Ground"), 0, -2);
        ground.tag = "Ground";
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.AddComponent<Collider2D>();
        // The tree stands at x = 10 with its own tag and collider.
        GameObject tree = At(Go("Tree"), 10, -2);
        tree.tag = "Tree";
        tree.AddComponent<Collider2D>();
        GameObject goBg = Go("Bg");
        goBg.tag = "Bg";
        goBg.AddComponent<Bg>();
        Go("Bg1", goBg);

        GameObject player = At(Go("Player"), 0, -2);
        player.tag = "Player";
        Play play = player.AddComponent<Play>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        // speedH and speedV are set directly on the public fields.
        play.speedH = 5;
        play.speedV = 8;
        // The three effect points are children of Player, each placed with At.
        play.tranEffectJumpKick = At(Go("EffectJumpKick", player), 0.8f, -1.5f).transform;
        play.tranEffectHit = At(Go("EffectHit", player), 0.8f, -0.9f).transform;
        play.tranEffectKick = At(Go("EffectKick", player), 0.8f, -1.4f).transform;
        // EffectContinue is made a prefab and stored for the Play script.
        play.effectContinue = Prefab(Go("EffectContinue"));

        GameObject goMusic = Go("MusicController");
        goMusic.tag = "MusicController";
        MusicController musicController = goMusic.AddComponent<MusicController>();
        // One AudioSource is made per KindMusic value from 0 through Background, each clip named
        // after its value, and only Background loops. If Background were 3, there would be four
        // sources.
        for (int i = 0; i <= (int)KindMusic.Background; i++)
            Audio(goMusic, ((KindMusic)i).ToString()).loop = i == (int)KindMusic.Background;
        musicController.audioGameover = new AudioClip("audioGameover");
        musicController.audioNextLevel = new AudioClip("audioNextLevel");

        // GameController is tagged for lookup and carries CanvasController, PoolingController and
        // ManagerEnemy together, with one click source.
        GameObject controller = Go("GameController");
        controller.tag = "GameController";
        CanvasController canvas = controller.AddComponent<CanvasController>();
        Audio(controller, "audioClick");
        PoolingController pooling = controller.AddComponent<PoolingController>();
        ManagerEnemy managerEnemy = controller.AddComponent<ManagerEnemy>();

        GameObject pnPlay = Go("PnPlay");
        pnPlay.AddComponent<Animator>();
        canvas.pnPlay = pnPlay;
        canvas.iBlood = Go("BloodBar", pnPlay).AddComponent<Image>();
        canvas.iCompo = Go("CompoBar", pnPlay).AddComponent<Image>();
        // The combo bar starts empty.
        canvas.iCompo.fillAmount = 0;
        GameObject compo = Button("Compo", pnPlay, canvas.Compo);
        // With raycastTarget off, "click Compo" and "press Compo" print "takes no clicks" until a
        // script turns it back on.
        compo.GetComponent<Image>().raycastTarget = false;
        canvas.btnCompo = compo.GetComponent<Button>();
        canvas.eye = Go("Eye", pnPlay);
        // Mouth starts inactive, with its own audio source.
        canvas.mouth = Go("Mouth", pnPlay, false);
        Audio(canvas.mouth, "mouth");
        canvas.effectCompo = Go("EffectCompo", pnPlay, false);
        canvas.txtCoin = Text("TxtCoin", pnPlay);
        canvas.txtEnemy = Text("TxtEnemy", pnPlay);
        canvas.txtLevel = Text("TxtLevel", pnPlay);
        // The hand starts inactive at (2, -3), on HandStart; HandEnd is at (3, -4).
        canvas.hand = At(Go("Hand", pnPlay, false), 2, -3);
        Hand hand = canvas.hand.AddComponent<Hand>();
        hand.tranStart = At(Go("HandStart", pnPlay), 2, -3).transform;
        hand.tranEnd = At(Go("HandEnd", pnPlay), 3, -4).transform;
        // Left and Right are held controls: press calls PointerDown, release calls PointerUp, and
        // click does both in one frame. Top, Hit, Kick and Pause have down only.
        Hold("Left", pnPlay, play.LeftPointerDown, play.LeftPointerUp);
        Hold("Right", pnPlay, play.RightPointerDown, play.RightPointerUp);
        Button("Top", pnPlay, play.TopPointerDown);
        Button("Hit", pnPlay, play.Hit);
        Button("Kick", pnPlay, play.Kick);
        Button("Pause", pnPlay, canvas.PauseGame);

        // One fade panel serves next level, continue and pause.
        GameObject fade = Panel("PnFade");
        canvas.pnFade = fade;
        canvas.pnNextLevel = Panel("PnNextLevel");
        FinishGame finish = canvas.pnNextLevel.AddComponent<FinishGame>();
        Audio(canvas.pnNextLevel, "audioStar");
        finish.firework = Go("Firework", canvas.pnNextLevel, false);
        finish.firefly = Go("Firefly", canvas.pnNextLevel, false);
        // The firefly path zigzags through seven nodes, from (-3, 1) to (3, 1).
        Path(finish.firefly, "PathFireFly", new Vector3(-3, 1, 0), new Vector3(-2, 2, 0), new Vector3(-1, 1, 0), new Vector3(0, 2, 0),
            new Vector3(1, 1, 0), new Vector3(2, 2, 0), new Vector3(3, 1, 0));
        finish.starEffect = Prefab(Go("StarEffect"));
        finish.clipStar = new[] { new AudioClip("clipStar0"), new AudioClip("clipStar1") };
        finish.spriteStarWhite = new Sprite("spriteStarWhite");
        finish.spriteStarYellow = new Sprite("spriteStarYellow");
        // The three result stars start white, like the level stars in scene 1.
        finish.iStar = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            finish.iStar[i] = Go("Star" + i, canvas.pnNextLevel).AddComponent<Image>();
            finish.iStar[i].sprite = finish.spriteStarWhite;
        }
        finish.tranCamera = goCamera.transform;
        Button("FinishNext", canvas.pnNextLevel, finish.Next);
        Button("FinishMenu", canvas.pnNextLevel, finish.Menu);

        // The field name pnGamOver is used as declared.
        canvas.pnGamOver = Panel("PnGameOver");
        GameOver gameOver = canvas.pnGamOver.AddComponent<GameOver>();
        gameOver.rain = Go("Rain", canvas.pnGamOver, false);
        Audio(gameOver.rain, "rain");
        // Lightning is an active child of the game-over panel; only its AudioSource is stored.
        gameOver.lightning = Audio(Go("Lightning", canvas.pnGamOver), "lightning");
        gameOver.audioClick = Audio(canvas.pnGamOver, "audioClick");
        Button("GameOverExit", canvas.pnGamOver, gameOver.Exit);
        Button("GameOverReplay", canvas.pnGamOver, gameOver.RePlay);

        canvas.pnContinue = Panel("PnContinue");
        PnContinue pnContinue = canvas.pnContinue.AddComponent<PnContinue>();
        pnContinue.audioClick = Audio(canvas.pnContinue, "audioClick");
        pnContinue.canvasController = canvas;
        pnContinue.fade = fade;
        Button("ContinueYes", canvas.pnContinue, pnContinue.Yes);
        Button("ContinueNo", canvas.pnContinue, pnContinue.No);

        canvas.pnPause = Panel("PnPause");
        // The pause panel reuses the Exit script, like the menu's exit panel, with the shared
        // fade.
        Exit pnPause = canvas.pnPause.AddComponent<Exit>();
        pnPause.fade = fade;
        pnPause.audioClick = Audio(canvas.pnPause, "audioClick");
        Button("PauseYes", canvas.pnPause, pnPause.Yes);
        Button("PauseNo", canvas.pnPause, pnPause.No);

        pooling.parentPrefabs = Go("Prefabs").transform;
        // Eighteen pool types are listed; Array.ConvertAll builds preGoPooling[i] from
        // typePooling[i], so the two arrays stay in the same order.
        pooling.typePooling = new[]
        {
            TypePooling.ShatteredGround, TypePooling.SmokeHitPlayer, TypePooling.SmokeHitEnemy, TypePooling.SoulSkullGreen,
            TypePooling.SoulSkullRed, TypePooling.SoulSkullBlue, TypePooling.JumpKickEffect, TypePooling.PlayerKick,
            TypePooling.PlayerHit, TypePooling.PlayerCompoStart, TypePooling.PlayerCompoExplo, TypePooling.EnemyHit,
            TypePooling.EnemyKick, TypePooling.EnemyKnock, TypePooling.Coin, TypePooling.Heart, TypePooling.Power,
            TypePooling.EffectDieEnemy
        };
        pooling.preGoPooling = Array.ConvertAll(pooling.typePooling, PoolPrefab);

        // Four zombie prefabs, Zombie1 to Zombie4, take typeEnemy 0 to 3. Enemies spawn at x = -12
        // or x = 12.
        managerEnemy.preEnemy = new GameObject[4];
        for (int i = 0; i < 4; i++)
            managerEnemy.preEnemy[i] = Zombie(i);
        managerEnemy.tranPosSpawn = new[] { At(Go("SpawnLeft"), -12, 0).transform, At(Go("SpawnRight"), 12, 0).transform };
        managerEnemy._Dynamic = Go("_Dynamic").transform;

        GameObject goSoul = Go("SoulSpawn");
        SoulSpawn soulSpawn = goSoul.AddComponent<SoulSpawn>();
        soulSpawn.tranPosSoul = new Transform[3];
        // Soul rows sit at y = 3, 2 and 1 under SoulSpawn.
        for (int i = 0; i < 3; i++)
            soulSpawn.tranPosSoul[i] = At(Go("SoulRow" + i, goSoul), 0, 3 - i).transform;
    }

    private static GameObject PoolPrefab(TypePooling kind)
    {
        // Each pooled prefab is an inactive root named after its kind.
        GameObject goPooling = Go(kind.ToString(), null, false);
        switch (kind)
        {
            case TypePooling.SoulSkullGreen:
            case TypePooling.SoulSkullRed:
            case TypePooling.SoulSkullBlue:
                // Soul skulls get a 3 s particle system and renderer on themselves, plus a 3 s
                // effect child. PlayerCompoStart disables itself after 1 s, EffectDieEnemy gets an
                // AreaEffector2D, and every kind not listed gets a 0.5 s effect child.
                goPooling.AddComponent<ParticleSystem>().duration = 3;
                goPooling.AddComponent<Renderer>();
                Effect(goPooling, 3).AddComponent<Renderer>();
                break;
            case TypePooling.PlayerCompoStart:
                goPooling.AddComponent<AutoDisable>().timeDisable = 1;
                break;
            case TypePooling.EffectDieEnemy:
                goPooling.AddComponent<AreaEffector2D>();
                break;
            case TypePooling.Coin:
            case TypePooling.Heart:
            case TypePooling.Power:
                Item(goPooling, kind);
                break;
            default:
                Effect(goPooling, 0.5f);
                break;
        }
        return Prefab(goPooling);
    }

    // An effect hides its parent once its particles end.
    private static GameObject Effect(GameObject parent, float duration)
    {
        // The child is named Particle, and its system runs for the given duration.
        GameObject particle = Go("Particle", parent);
        particle.AddComponent<ParticleSystem>().duration = duration;
        particle.AddComponent<AutoDisableParentPaticle>();
        return particle;
    }

    private static void Item(GameObject goItem, TypePooling kind)
    {
        Item item = goItem.AddComponent<Item>();
        goItem.AddComponent<Rigidbody2D>();
        // The item's collider is a trigger; its body and audio source are added with default
        // settings.
        goItem.AddComponent<Collider2D>().isTrigger = true;
        goItem.AddComponent<AudioSource>();
        item.clipPickUp = new AudioClip("clipPickUp");
        item.clipDrop = new AudioClip("clipDrop");
        if (kind == TypePooling.Coin)
        {
            item.typeItem = TypeItem.Coin;
            // A coin shows its sprite on itself and shares its shadow object with CoinShadow.
            goItem.AddComponent<SpriteRenderer>().sprite = new Sprite("Coin");
            item.shadow = Go("Shadow", goItem, false);
            goItem.AddComponent<CoinShadow>().shadow = item.shadow;
        }
        else
        {
            // A heart or power shows its sprite on a "Sprite" child named after the kind.
            Go("Sprite", goItem).AddComponent<SpriteRenderer>().sprite = new Sprite(kind.ToString());
            item.shadow = Go("Shadow", goItem, false);
            // A heart gets four shadow points and a power five, at x = 0.1 * i and y = -0.3, so
            // point 3 is at (0.3, -0.3).
            Transform[] points = new Transform[kind == TypePooling.Heart ? 4 : 5];
            for (int i = 0; i < points.Length; i++)
                points[i] = At(Go("ShadowPoint" + i, goItem), 0.1f * i, -0.3f).transform;
            if (kind == TypePooling.Heart)
            {
                item.typeItem = TypeItem.Heart;
                HeartShadow heartShadow = goItem.AddComponent<HeartShadow>();
                heartShadow.tranShadow = item.shadow.transform;
                heartShadow.tranPosShawdow = points;
            }
            else
            {
                item.typeItem = TypeItem.Power;
                PowerShadow powerShadow = goItem.AddComponent<PowerShadow>();
                powerShadow.tranShadow = item.shadow.transform;
                powerShadow.tranPosShawdow = points;
            }
        }
        // Both effects start inactive; the Number script sits under EffectEat.
        item.effectDiamond = Go("EffectDiamond", goItem, false);
        item.effectEat = Go("EffectEat", goItem, false);
        Go("Number", item.effectEat).AddComponent<Number>();
    }

    private static GameObject Zombie(int index)
    {
        GameObject goZombie = Go("Zombie" + (index + 1));
        goZombie.tag = "Enemy";
        EnemyControl enemy = goZombie.AddComponent<EnemyControl>();
        goZombie.AddComponent<Rigidbody2D>();
        Collider2D collider = goZombie.AddComponent<Collider2D>();
        // The body collider is a trigger with a "Bounce" material. A separate CollWithGround child
        // on the Enemy layer carries a second collider.
        collider.isTrigger = true;
        collider.sharedMaterial = new PhysicsMaterial2D("Bounce");
        goZombie.AddComponent<Animator>();
        // Two AudioSources are added; the enemy script's fields hold only the clips.
        goZombie.AddComponent<AudioSource>();
        goZombie.AddComponent<AudioSource>();
        enemy.typeEnemy = (TypeEnemy)index;
        enemy.SPEED_V = 1.5f;
        enemy.distanceToStop = 1.2f;
        enemy.goBlood = Go("Blood", goZombie);
        enemy.goBlood.AddComponent<SpriteRenderer>();
        enemy.colorBlood = new[] { new Sprite("colorBlood0"), new Sprite("colorBlood1"), new Sprite("colorBlood2") };
        enemy.collWithGround = Go("CollWithGround", goZombie);
        enemy.collWithGround.AddComponent<Collider2D>();
        enemy.collWithGround.layer = LayerMask.NameToLayer("Enemy");
        enemy.clipEnemy = new AudioClip[5];
        for (int i = 0; i < 5; i++)
            enemy.clipEnemy[i] = new AudioClip("clipEnemy" + i);
        enemy.tranPosKnock = Go("PosKnock", goZombie).transform;
        // Attack sits under a Body child, tagged "Enemy Attack", with a trigger collider.
        GameObject attack = Go("Attack", Go("Body", goZombie));
        attack.tag = "Enemy Attack";
        attack.AddComponent<Collider2D>().isTrigger = true;
        return Prefab(goZombie);
    }

    private static GameObject Camera()
    {
        // The camera is tagged MainCamera and placed at z = -10; PlayScene adds CameraController
        // to the returned object.
        GameObject goCamera = Go("Main Camera");
        goCamera.tag = "MainCamera";
        goCamera.AddComponent<Camera>();
        goCamera.transform.position = new Vector3(0, 0, -10);
        return goCamera;
    }

    private static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // Without a parent the object stays a root. A child made active under an inactive parent
        // is still out of the hierarchy.
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    private static GameObject At(GameObject gameObject, float x, float y)
    {
        // This sets the world position with z = 0 and returns the same object, so calls can be
        // chained.
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    private static GameObject Prefab(GameObject gameObject)
    {
        gameObject.MakePrefab();
        return gameObject;
    }

    private static GameObject Panel(string name)
    {
        GameObject panel = Go(name, null, false);
        panel.AddComponent<Animator>();
        return panel;
    }

    private static GameObject Button(string name, GameObject parent, Action click)
    {
        GameObject button = Go(name, parent);
        // The button's sprite takes the button's name, and click becomes Press.down.
        button.AddComponent<Image>().sprite = new Sprite(name);
        button.AddComponent<Button>();
        button.AddComponent<Press>().down = click;
        return button;
    }

    private static void Hold(string name, GameObject parent, Action down, Action up)
    {
        // Hold is Button with an up action added.
        Button(name, parent, down).GetComponent<Press>().up = up;
    }

    private static Slider Slider(string name, GameObject parent, Action change)
    {
        GameObject slider = Go(name, parent);
        // A slider has no Image, so Act's raycast check never blocks it.
        slider.AddComponent<Press>().down = change;
        return slider.AddComponent<Slider>();
    }

    private static Text Text(string name, GameObject parent)
    {
        return Go(name, parent).AddComponent<Text>();
    }

    private static AudioSource Audio(GameObject gameObject, string clip)
    {
        AudioSource audio = gameObject.AddComponent<AudioSource>();
        // The source is returned so callers can set loop or store it.
        audio.clip = new AudioClip(clip);
        return audio;
    }

    private static void Path(GameObject gameObject, string name, params Vector3[] nodes)
    {
        iTweenPath path = gameObject.AddComponent<iTweenPath>();
        path.pathName = name;
        // The nodes are appended in the order given.
        path.nodes.AddRange(nodes);
    }

    // Private [SerializeField] fields are set by name, as the engine does.
    private static void Set(object target, string field, object value)
    {
        // Only fields of the target's own runtime type are searched, so a private field declared
        // on a base class is not found. A name that isn't found makes GetField return null, and
        // the call throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
