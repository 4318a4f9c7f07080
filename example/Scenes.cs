// What the scene files hold: the objects of Menu, Level1 and Billing with the fields the scripts use. Art and sound are named blanks.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Index 0 is the scene Host.Start loads; the names map to these indices for loading by
        // name.
        Engine.AddScene(0, "Menu", Menu);
        Engine.AddScene(1, "Level1", Level1);
        Engine.AddScene(2, "Billing", Billing);
    }

    /// <summary>
    /// Position is local, so x, y, z are offsets from the parent when one is given; the parent is
    /// set first for that reason.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(Obj(name, parent));
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name) { return new AudioClip(name); }

    /// <summary>
    /// Numbered from 1: Clips("enemy", 2) gives enemy1 and enemy2.
    /// </summary>
    static AudioClip[] Clips(string name, int count) { return Enumerable.Range(1, count).Select(i => Clip(name + i)).ToArray(); }

    static void Camera()
    {
        Add<Camera>(Obj("Main Camera", null, 0, 6, -6, "MainCamera"));
    }

    static void Menu()
    {
        Camera();
        GameObject anim = Obj("MenuAnim");
        UILabel tapText = Label("TapText", null, "TAP TO PLAY");
        // Starts disabled, so Show leaves it out until a script enables it.
        tapText.enabled = false;
        Blink blink = Add<Blink>(tapText.gameObject);
        blink.color1 = Color.white;
        blink.color2 = new Color(1, 1, 1, 0.2f);
        EnemiesMeniAnim menu = Add<EnemiesMeniAnim>(anim);
        menu.Logo = Add<SpriteRenderer>(Obj("Logo"));
        menu.text = tapText;
        menu.startPos = new Vector3(0, 0, 12);
        menu.endPos = Vector3.zero;
        menu.animate = true;
        for (int i = 0; i < 3; i++)
        {
            // Three enemies at x -1, 0, 1 and z 0, 0.5, 1, children of MenuAnim.
            GameObject enemy = Obj("MenuEnemy", anim, i - 1f, 0, i * 0.5f);
            Add<EnemyMeni>(enemy);
            Add<Animator>(Obj("Enemy2DFP", enemy));
        }
        GameObject play = Obj("TapToPlay");
        Add<SpriteRenderer>(play);
        BlinkImag tapToPlay = Add<BlinkImag>(play);
        tapToPlay.color1 = Color.white;
        tapToPlay.color2 = new Color(1, 1, 1, 0.2f);
        tapToPlay.Loading = Obj("Loading");
        Add<AppLiftAds>(Obj("Ads")).showOnStart = true;
    }

    /// <summary>A formation: a box across the lane that scores, behind three piranhas that leave the slot gap (0..3) open.</summary>
    static GameObject Formation(string name, int gap)
    {
        // The root is taken out of the scene, so this formation serves as a template for copies.
        GameObject root = Engine.Prefab(Obj(name));
        // 4.4 wide on x: its half width of 2.2 covers the outer piranhas at ±1.5 with their 0.32
        // radius.
        Add<BoxCollider>(root).size = new Vector3(4.4f, 1f, 0.2f);
        Add<Enemy>(root);
        for (int slot = 0; slot < 4; slot++)
        {
            if (slot == gap) continue;
            // Slot x is slot - 1.5, so slots 0 to 3 sit at -1.5, -0.5, 0.5, 1.5, each 0.6 lower on
            // z than the box.
            GameObject piranha = Obj("Piranha", root, slot - 1.5f, 0, -0.6f, "Enemy");
            Add<SphereCollider>(piranha).radius = 0.32f;
            Add<Animator>(piranha);
        }
        return root;
    }

    /// <summary>Something to eat or take: a Consumable with a collider, moving down the lane.</summary>
    static GameObject Item(string name, GameObject parent, float x, float z, string tag)
    {
        GameObject item = Obj(name, parent, x, 0, z, tag);
        Consumable c = Add<Consumable>(item);
        c.minSpeed = 2.5f;
        c.maxSpeed = 3.5f;
        Add<SphereCollider>(item).radius = 0.3f;
        return item;
    }

    static GameObject Effect(string name, float time)
    {
        GameObject prefab = Engine.Prefab(Obj(name));
        Add<SelfDestroy>(prefab).time = time;
        return prefab;
    }

    static void Level1()
    {
        Camera();
        GameObject ui = Obj("UI Root");

        GameObject fishObj = Obj("Fish", null, 0, 0, -3, "Player");
        fishObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Fish fish = Add<Fish>(fishObj);
        Add<SphereCollider>(fishObj).radius = 0.25f;
        Add<Animator>(fishObj);
        fish.mRenderer = Add<SkinnedMeshRenderer>(fishObj);
        // The same Material instance is both the starting material and matOrange.
        fish.matOrange = fish.mRenderer.material = new Material("FishOrange");
        fish.matBlack = new Material("FishBlack");
        fish.topPos = 2f;
        fish.bottomPos = -3f;
        fish.blood = Effect("Blood", 2f);
        fish.blood1 = Effect("Blood1", 2f);
        fish.spikesParticles = Effect("SpikesParticles", 1f);
        fish.bubblesPrefab = Effect("Bubbles", 1f);
        fish.onePnt = Effect("OnePoint", 1f);
        fish.spikes = Obj("Spikes", fishObj);
        fish.txtScore = Label("Score", ui, "0");
        fish.piranhaSnd = Clip("piranha");
        fish.pointSnd = Clip("point");
        fish.dieSnd = Clip("die");
        fish.boomSnd = Clip("boom");
        fish.goldSnd = Clip("gold");
        fish.bigSplashs = Clips("bigSplash", 2);
        fish.smallSplashs = Clips("smallSplash", 2);

        EnemyManager enemies = Add<EnemyManager>(Obj("EnemyManager"));
        // Open slots: 3, 3, 2, 3 here (x 1.5 or 0.5); 0 or 1 for the Right set (x -1.5 or -0.5); 1
        // and 2 for Center.
        enemies.formationsLeft = new[] { 3, 3, 2, 3 }.Select((gap, i) => Formation("Left" + i, gap)).ToArray();
        enemies.formationsReight = new[] { 0, 0, 1, 0 }.Select((gap, i) => Formation("Right" + i, gap)).ToArray();
        enemies.formationsCenter = new[] { 1, 2 }.Select((gap, i) => Formation("Center" + i, gap)).ToArray();
        enemies.InstatiatePosition = new Vector3(0, 0, 12);
        enemies.InstatiatePosition1 = new Vector3(0, 0, 10);
        enemies.enemySnds = Clips("enemy", 2);

        GameObject terrainObj = Obj("Terrain");
        Terrain terrain = Add<Terrain>(terrainObj);
        // Four materials; the pieces below use only Ground0 and Ground2.
        terrain.mats = Enumerable.Range(0, 4).Select(i => new Material("Ground" + i)).ToArray();
        for (int i = 0; i < 5; i++)
        {
            // Pieces 4.5 apart at z -4.5, 0, 4.5, 9, 13.5; the first takes Ground0, the rest
            // Ground2.
            GameObject piece = Obj("Ground" + i, terrainObj, 0, -1, -9 + 4.5f * (i + 1));
            piece.transform.localEulerAngles = new Vector3(0, -90, 0);
            Add<Renderer>(piece).material = terrain.mats[i == 0 ? 0 : 2];
        }

        GameObject consumables = Obj("Consumables");
        for (int i = 0; i < 10; i++)
        {
            bool black = i == 3 || i == 7;
            // Items 3 and 7 are black pills; x cycles through the slot positions -1.5 to 1.5, and
            // z runs 10 to 19.
            Item(black ? "BlackPill" + i : "Food" + i, consumables, (i % 4) - 1.5f, 10 + i, black ? "TabletBlack" : "Food");
        }
        // No parent, so BurnFat is not under Consumables, unlike the items above.
        GameObject burnFat = Item("BurnFat", null, 1, 15, "TabletBurnFat");
        GameObject gold = Obj("Gold", null, 0, 0, 12, "Gold");
        Add<Gold>(gold);
        Add<SphereCollider>(gold).radius = 0.3f;
        ConsumableManager manager = Add<ConsumableManager>(consumables);
        manager.burnFatTablet = burnFat;
        manager.gold = gold;

        GameObject instruction = Obj("Instruction", ui);
        Add<UISprite>(instruction);
        Add<TapIcon>(instruction).frameNames = new[] { "tap_1", "tap_2", "tap_3" };
        TapIconsBlink icons = Add<TapIconsBlink>(instruction);
        icons.sprites = new[] { Add<UISprite>(Obj("TapLeft", instruction)), Add<UISprite>(Obj("TapRight", instruction)) };
        icons.color1 = Color.white;
        icons.color2 = new Color(1, 1, 1, 0);

        // Each panel starts at its outPosition (SaveMe 2000 up, Shop 1500 down, Panel 1500 up),
        // placed to match that field.
        GameObject saveMeObj = Obj("SaveMe", null, 0, 2000, 0);
        SaveMe saveMe = Add<SaveMe>(saveMeObj);
        saveMe.outPosition = new Vector3(0, 2000, 0);
        saveMe.inPosition = Vector3.zero;
        saveMe.slider = Add<UISlider>(Obj("Slider", saveMeObj));
        saveMe.txtGold = Label("GoldCount", Add<UISprite>(Obj("Coins", saveMeObj)).gameObject);
        saveMe.sound = Clip("saveMe");
        fish.saveMe = saveMe;

        GameObject shopObj = Obj("Shop", ui, 0, -1500, 0);
        Shop shop = Add<Shop>(shopObj);
        shop.outPosition = new Vector3(0, -1500, 0);
        shop.inPosition = Vector3.zero;
        shop.saveme = saveMe;
        shop.sound = Clip("shop");
        // Shop and SaveMe refer to each other; both links are set here.
        saveMe.shop = shop;
        string[] packs = { "Buy5", "Buy15", "Buy50", "Buy150", "Buy500", "RemoveAds" };
        for (int i = 0; i < packs.Length; i++)
        {
            BuyButton buy = Add<BuyButton>(Obj(packs[i], shopObj));
            buy.shop = shop;
            // The i-th name gets GoldPack value i, so this list must follow that enum's order.
            buy.packType = (BuyButton.GoldPack)i;
        }

        GameObject panelObj = Obj("Panel", ui, 0, 1500, 0);
        Panel panel = Add<Panel>(panelObj);
        panel.outPosition = new Vector3(0, 1500, 0);
        panel.inPosition = Vector3.zero;
        panel.txtScr = Label("PanelScore", panelObj);
        panel.txtBest = Label("PanelBest", panelObj);
        panel.lblNew = Label("New", panelObj, "NEW").gameObject;
        // Inactive at start, so Find and Click do not see it.
        panel.lblNew.SetActive(false);
        panel.sound = Clip("panel");
        saveMe.panel = panel;
        Close close = Add<Close>(Obj("Close", shopObj));
        close.shop = shop;
        close.panel = panel;
        close.saveme = saveMe;
        Add<Play>(Obj("Retry", panelObj));
        Add<ToMenu>(Obj("Menu", panelObj));
        Add<Leaderboards>(Obj("Leaderboards", panelObj));
        Add<FacebookTest>(Obj("Facebook", panelObj));
        GameObject shopButton = Obj("ShopButton", panelObj);
        ShopButton toShop = Add<ShopButton>(shopButton);
        toShop.shop = shop;
        toShop.panel = panel;
        panel.shopBtn = shopButton;
        panel.VideoPanel = Obj("VideoPanel", panelObj);
        GameObject share = Obj("Share", panel.VideoPanel);
        Add<EveryPlayShare>(share);
        SwitchOnOffRec record = Add<SwitchOnOffRec>(Obj("Record", panel.VideoPanel));
        record.share = share;
        record.buttonText = Label("RecordText", record.gameObject);
        Add<EveryPlayWatchReplay>(Obj("Replay", panel.VideoPanel));
        GameObject frames = Obj("VideoFrames", panel.VideoPanel);
        Add<UISprite>(frames);
        Add<VideoFramesPlay>(frames);

        GameObject game = Obj("GameManager");
        GameManager gm = Add<GameManager>(game);
        gm.player = fishObj.transform;
        gm.txtStartCounter = Label("StartCounter", ui, "3");
        gm.Instruction = instruction;
        gm.tensionSnds = Clips("tension", 3);
        gm.coinSnd = Clip("coin");
        gm.goldLabel1 = Label("GoldLabel1", saveMeObj);
        gm.goldLabel2 = Label("GoldLabel2", saveMeObj);
        gm.price_5 = Label("Price5", shopObj);
        gm.price_15 = Label("Price15", shopObj);
        gm.price_50 = Label("Price50", shopObj);
        gm.price_150 = Label("Price150", shopObj);
        gm.price_500 = Label("Price500", shopObj);
        HelpManager help = Add<HelpManager>(game);
        help.Food = HelpPanel("FoodHelp", ui);
        help.GreenPill = HelpPanel("GreenHelp", ui);
        help.RedPill = HelpPanel("RedHelp", ui);
        help.BlackPill = HelpPanel("BlackHelp", ui);
        Add<LevelRenderSettings>(game).fogColor = new Color(0, 0.3f, 0.6f);
        Add<FPSDisplay>(game).label = Label("FPS", ui);

        Add<PlayerServices>(Obj("PlayerServices"));

        GameObject anemona = Obj("Anemona", null, 1.5f, -1, 6);
        Add<Animator>(anemona);
        Add<Anemona>(anemona);
        Add<SimpleMove>(Obj("Jellyfish", null, -2, 1, 8)).speed = new Vector3(0, 0.1f, -0.2f);
        Add<Rotator>(Obj("Rock", null, 2.5f, -1, 4));
        Rotator1 shell = Add<Rotator1>(Obj("Shell", null, -2.5f, -1, 3));
        shell.minAng = 20;
        shell.maxAng = 60;
        GameObject sort = Obj("Weeds");
        SpriteRenderer weeds = Add<SpriteRenderer>(sort);
        weeds.sortingLayerName = "Front";
        weeds.sortingOrder = 3;
        // Weed1 is a child of Weed0, which is a child of Weeds.
        Add<SpriteRenderer>(Obj("Weed1", Add<SpriteRenderer>(Obj("Weed0", sort)).gameObject));
        Add<Sort>(sort);
        Add<ScaleRelativeToScreenSize>(Obj("Background", null, 0, -2, 10));
        UILabel title = Label("Title", ui, "FISH");
        Add<SetFontSize>(title.gameObject).size = 30;
    }

    static HelpPanel HelpPanel(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        HelpPanel help = Add<HelpPanel>(go);
        help.info = Obj("Info", go);
        return help;
    }

    static void Billing()
    {
        // The Billing scene holds only this object.
        Add<GamePlay>(Obj("GamePlay")).style = new GUIStyle();
    }
}
