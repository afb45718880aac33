// The host's part of Unity's scene files: the objects, field values and wiring of the scenes "main" and
// "game", the prefabs and the Resources the scripts load, built in code with blank placeholder art and sounds.
// Prices, health, counts and the like are plain invented values.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register must run before Host.Boot, which Game.Boot hands Boot to; Host.Boot calls it once to
/// make the shared prefabs and kept objects, then builds "main". BuildMain and BuildGame run again
/// at every load of their scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index i describes item id i + 1 in every table here; each loop reads three entries, so every
    /// table needs at least three.
    /// </summary>
    static readonly int[] bodyPrices = { 0, 100, 300 }, bodyHealth = { 100, 150, 200 };
    static readonly int[] toolPrices = { 0, 150, 400 }, toolAttack = { 5, 10, 15 };
    /// <summary>
    /// Filled by Boot and read by BuildMain and BuildGame, so a scene built before Boot would get
    /// null sprites, tools and enemies.
    /// </summary>
    static readonly Sprite[] bodySprites = new Sprite[3], toolSprites = new Sprite[3];
    static readonly GameObject[] tools = new GameObject[3], enemies = new GameObject[3];
    static Texture2D bloodRed, bloodBlack;

    public static void Register()
    {
        Host.Scene("main", BuildMain);
        Host.Scene("game", BuildGame);
    }

    // once, at boot: art, sounds, prefabs, Resources, and the objects kept across scenes
    public static void Boot()
    {
        bloodRed = new Texture2D { name = "blood_red" };
        bloodBlack = new Texture2D { name = "blood_black" };
        for (int i = 0; i < 3; i++)
        {
            bodySprites[i] = new Sprite { name = "body" + (i + 1) };
            toolSprites[i] = new Sprite { name = "tool" + (i + 1) };
            // Tagged "wq"; each tool template takes its attack from toolAttack, so tool 2 has
            // atkCount 10.
            var tool = Obj("wq" + (i + 1), null, "wq");
            tool.AddComponent<wq>().atkCount = toolAttack[i];
            tool.AddComponent<Rigidbody>().useGravity = false;
            tool.AddComponent<Collider>();
            tool.AddComponent<HingeJoint>();
            // Prefab takes the tree out of Host's object list, so scene loads never destroy it,
            // Find never returns it and only its copies run.
            tools[i] = Host.Prefab(tool);
        }
        var shot = Obj("bullet");
        shot.AddComponent<bullet>().speed = 10;
        // A trigger collider, so Host.Contact sends OnTriggerEnter instead of collision messages
        // for bullet hits.
        shot.AddComponent<Collider>().isTrigger = true;
        Host.Prefab(shot);
        enemies[0] = Host.Prefab(Enemy("enemyShooter", 10, 2, shot));
        var blade = Enemy("enemyBlade", 20, 3, null);
        // The weapon is parented before Prefab marks the tree, so it becomes part of the prefab
        // and each copy of the enemy gets its own weapon.
        var weapon = Obj("weapon", blade.transform);
        weapon.AddComponent<enemyWq>().atkCount = 10;
        weapon.AddComponent<Collider>();
        enemies[1] = Host.Prefab(blade);
        enemies[2] = Host.Prefab(Enemy("enemyBoss", 40, 5, shot));

        var targetPoint = Obj("targetPoint");
        targetPoint.AddComponent<FollowTarget>();
        Host.Resource("targetPoint", Host.Prefab(targetPoint));
        foreach (var path in new[] { "FX/FX_fire", "FX/FX_hit", "FX/FX_die", "jls" })
        {
            // The name drops the folder: "FX/FX_hit" gives "FX_hit", and "jls", with no slash,
            // gives IndexOf -1 and so the whole path.
            var fx = Obj(path.Substring(path.IndexOf('/') + 1));
            fx.AddComponent<existTime>().eTime = 1f;
            Host.Resource(path, Host.Prefab(fx));
        }
        var coinPrefab = Obj("coin");
        coinPrefab.AddComponent<coin>();
        coinPrefab.AddComponent<Rigidbody>();
        // eTime is left at its default here, unlike the effects above.
        coinPrefab.AddComponent<existTime>();
        Host.Resource("coin", Host.Prefab(coinPrefab));
        var audio = Obj("audio");
        audio.AddComponent<AudioPlay>().source = audio.AddComponent<AudioSource>();
        // Not registered as a Resource; SourceManager reaches it only through audioPrefab.
        Host.Prefab(audio);

        AudioClip button1 = Clip("Button1", 0.5f), button3 = Clip("Button3", 0.5f);
        AudioClip mainMusic = Clip("mainMusic", 60f), gameMusic = Clip("gameMusic", 60f);

        // Their Awake runs when Build finishes, before Load("main") removes every root object not
        // marked kept.
        Obj("CustomPlayerPref").AddComponent<CustomPlayerPref>();
        var source = Obj("SourceManager").AddComponent<SourceManager>();
        source.musicSource = source.gameObject.AddComponent<AudioSource>();
        source.mainMusicClip = mainMusic;
        source.gameMusicClip = gameMusic;
        source.audioPrefab = audio;
        source.audioInfos.Add(new AudioInfo { Name = "Button1", Clip = button1 });
        source.audioInfos.Add(new AudioInfo { Name = "Button3", Clip = button3 });
        var sounds = Obj("soundResources");
        sounds.AddComponent<soundResources>();
        // Marked kept so Game's sound command finds it by name in every scene.
        Object.DontDestroyOnLoad(sounds);
    }

    /// <summary>
    /// Runs inside Host.Build, where Wake is held back, so no Awake sees a field before all of them
    /// are set.
    /// </summary>
    static void BuildMain()
    {
        var manager = Obj("MainGameManager").AddComponent<MainGameManager>();
        var mainPanel = Obj("MainPanel").AddComponent<MainPanel>();
        mainPanel.coinText = Text("coinText", mainPanel.transform);
        mainPanel.freeCoinBtn = Btn("freeCoinBtn", mainPanel.transform);
        mainPanel.startGameBtn = Btn("startGameBtn", mainPanel.transform);

        var choicePanel = Obj("ChoicePanel").AddComponent<ChoicePanel>();
        var body = choicePanel.bodyChoicePanel = Obj("BodyChoicePanel", choicePanel.transform).AddComponent<BodyChoicePanel>();
        var tool = choicePanel.toolChoicePanel = Obj("ToolChoicePanel", choicePanel.transform).AddComponent<ToolChoicePanel>();
        for (int i = 0; i < 3; i++)
        {
            body.playerBodyInfos.Add(new PlayerBodyInfo { id = i + 1, sprite = bodySprites[i], price = bodyPrices[i], health = bodyHealth[i] });
            tool.playerToolInfos.Add(new PlayerToolInfo { id = i + 1, sprite = toolSprites[i], price = toolPrices[i], attack = toolAttack[i] });
        }
        body.priceText = Text("bodyPriceText", body.transform);
        body.img = Obj("bodyImg", body.transform).AddComponent<Image>();
        body.healthText = Text("healthText", body.transform);
        body.preBtn = Btn("bodyPreBtn", body.transform);
        body.nextBtn = Btn("bodyNextBtn", body.transform);
        body.buyBtn = Btn("bodyBuyBtn", body.transform);
        // A child of the buy button that no field points at.
        Text("bodyBuyText", body.buyBtn.transform);
        tool.priceText = Text("toolPriceText", tool.transform);
        tool.img = Obj("toolImg", tool.transform).AddComponent<Image>();
        tool.attackText = Text("attackText", tool.transform);
        tool.preBtn = Btn("toolPreBtn", tool.transform);
        tool.nextBtn = Btn("toolNextBtn", tool.transform);
        tool.buyBtn = Btn("toolBuyBtn", tool.transform);
        Text("toolBuyText", tool.buyBtn.transform);

        // the panels' close buttons, wired in the scene to Show(false)
        var noMoney = Obj("NoMoneyPanel", null, "Untagged", false).AddComponent<NoMoneyPanel>();
        Btn("noMoneyCloseBtn", noMoney.transform).onClick.AddListener(() => noMoney.Show(false));
        var buySuccess = Obj("BuySuccessPanel", null, "Untagged", false).AddComponent<BuySuccessPanel>();
        Btn("buySuccessCloseBtn", buySuccess.transform).onClick.AddListener(() => buySuccess.Show(false));

        var player = Obj("MainPlayer").AddComponent<MainPlayer>();
        // Tool prefabs are added in id order, with index 0 being id 1.
        player.toolPrefabs.AddRange(tools);
        player.forceCount = 30;
        player.gameObject.AddComponent<Rigidbody>();
        Obj("mainBody", player.transform).AddComponent<SpriteRenderer>();
        Obj("addMoneyInput").AddComponent<addMoneyInput>();

        // These manager fields are private, so they are set by reflection; a renamed field makes
        // GetField return null and this line throw.
        foreach (var (field, value) in new (string, Object)[] { ("mainPanel", mainPanel), ("choicePanel", choicePanel), ("noMoneyPanel", noMoney), ("buySuccessPanel", buySuccess), ("mainPlayer", player) })
            typeof(MainGameManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, value);
    }

    static void BuildGame()
    {
        // Tagged so that a search for the tag "gameManage" finds it; the panels and hitUI below
        // are handed to it by field.
        var gm = Obj("gameManage", null, "gameManage").AddComponent<gameManage>();
        var gamePanel = gm.gamePanel = Obj("GamePanel").AddComponent<GamePanel>();
        gamePanel.coinNumText = Text("coinNumText", gamePanel.transform);
        gamePanel.levelText = Text("levelText", gamePanel.transform);
        gamePanel.pauseBtn = Btn("pauseBtn", gamePanel.transform);
        var pause = gm.pausePanel = Obj("PausePanel", null, "Untagged", false).AddComponent<PausePanel>();
        pause.resumeBtn = Btn("resumeBtn", pause.transform);
        pause.mainBtn = Btn("mainBtn", pause.transform);
        var over = gm.gameOverPanel = Obj("GameOverPanel", null, "Untagged", false).AddComponent<GameOverPanel>();
        over.reStartBtn = Btn("reStartBtn", over.transform);
        over.backMainBtn = Btn("backMainBtn", over.transform);
        gm.levelCompletePanel = Obj("LevelCompletePanel", null, "Untagged", false).AddComponent<LevelCompletePanel>();
        gm.hitUI = Obj("hitUI", null, "Untagged", false);
        gm.hitUI.AddComponent<Image>().sprite = new Sprite { name = "hitFlash" };

        // Ten units behind the origin, so the touch plane at z -5 lies between it and the play
        // area at z 0.
        Obj("Camera", null, "camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // in front of everything else, so that a press always lands on it
        Box("touchPlane", "touchPlane", new Vector3(0, 0, -5), new Vector3(200, 200, 0.1f));

        var player = Obj("Player", null, "Player");
        var control = player.AddComponent<playerControl>();
        for (int i = 0; i < 3; i++)
        {
            control.playerBodyPartInfos.Add(new PlayerBodyPartInfo { ID = i + 1, Health = bodyHealth[i], Img = bodySprites[i] });
            control.playerToolPartInfos.Add(new PlayerToolPartInfo { ID = i + 1, prefab = tools[i] });
        }
        control.mouseMove = 1;
        control.smoothTime = 0.1f;
        control.body = Obj("body", player.transform).AddComponent<SpriteRenderer>();
        // The health bar textures are the ones Boot made, shared by the player and every enemy.
        HPshow(player);
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<Collider>();

        // Four walls around a 100 by 60 field: edgeU spans x -50 to 50 at y 30, and edgeL spans y
        // -30 to 30 at x -50.
        Box("edgeU", "edge", new Vector3(0, 30), new Vector3(100, 2, 1));
        Box("edgeD", "edge", new Vector3(0, -30), new Vector3(100, 2, 1));
        Box("edgeL", "edge", new Vector3(-50, 0), new Vector3(2, 60, 1));
        Box("edgeR", "edge", new Vector3(50, 0), new Vector3(2, 60, 1));

        var generator = Obj("EnemyGenerator").AddComponent<EnemyGenerator>();
        // Three levels, with 2, 3 and 4 as the counts; enemyForLevel holds the shooter, blade and
        // boss prefabs in that order.
        generator.enemyCountForLevel = new[] { 2, 3, 4 };
        generator.createCD = 2;
        generator.enemyForLevel = enemies;
    }

    /// <summary>
    /// SetParent keeps the world position, which is still zero here. SetActive and AddComponent
    /// both call Host.Wake, but every call in this class runs while a scene is being built, when
    /// Wake does nothing.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Text(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    static Button Btn(string name, Transform parent) => Obj(name, parent).AddComponent<Button>();

    /// <summary>
    /// Registered under "sounds/" plus its name, so Button1 is found at "sounds/Button1", and also
    /// returned for the SourceManager fields.
    /// </summary>
    static AudioClip Clip(string name, float length)
    {
        var clip = new AudioClip { name = name, length = length };
        Host.Resource("sounds/" + name, clip);
        return clip;
    }

    static void HPshow(GameObject go)
    {
        var show = go.AddComponent<HPshow>();
        show.blood_red = bloodRed;
        show.blood_black = bloodBlack;
    }

    /// <summary>
    /// A static collider with no Rigidbody, so Host moves none of these boxes.
    /// </summary>
    static void Box(string name, string tag, Vector3 position, Vector3 scale)
    {
        var go = Obj(name, null, tag);
        go.transform.position = position;
        go.transform.localScale = scale;
        go.AddComponent<Collider>();
    }

    /// <summary>
    /// Every enemy shares these attack and movement values; only the name, health, coin count and
    /// bullet differ, and the blade enemy gets no bullet.
    /// </summary>
    static GameObject Enemy(string name, float hp, int coins, GameObject shot)
    {
        var go = Obj(name);
        var e = go.AddComponent<enemy>();
        e.HP = hp;
        e.atkDist = 10;
        e.atkCD = 3;
        e.atkCD2 = 0.2f;
        e.bullet = shot;
        e.fireCount = 3;
        e.smoothFollowTime = 0.5f;
        e.forceCount = 20;
        e.coinCount = coins;
        HPshow(go);
        var rig = go.AddComponent<Rigidbody>();
        rig.useGravity = false;
        rig.drag = 2;
        go.AddComponent<Collider>();
        return go;
    }
}
