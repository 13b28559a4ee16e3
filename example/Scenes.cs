/*
 * The scenes, built in code as the engine's scene files would hold them: the objects with the
 * names, tags, components and fields that the scripts look up. Art and sound are blank named
 * placeholders. Scenes register in build order, so Splash is index 0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Indexed by city minus one. It gives the level-select scene names, and also the menu that a
    /// level of that city returns to through LevelData.MenuSceneName.
    /// </summary>
    static readonly string[] CityMenus = { "GreenLandMenu", "CityMenu", "HalloweenMenu" };

    /// <summary>
    /// Registration order fixes each scene's index: Story 1, Menu 2, the city menus 3 to 5,
    /// Level1_1 to Level3_12 at 6 to 41, TouchMenu 42 and SwipeMenu 43. Level c_n sits at 6 + 12 ×
    /// (c − 1) + n − 1, so Level2_3 is 20.
    /// </summary>
    public static void Register() {
        Engine.RegisterScene("Splash", () => Obj("Splash").AddComponent<LoadMainScene>());
        Engine.RegisterScene("Story", Story);
        Engine.RegisterScene("Menu", Menu);
        for (int city = 1; city <= 3; city++) {
            // A for-loop variable is one variable shared by every iteration, so each lambda needs
            // its own copy. Without it, every builder would run after the loop with city 4 and
            // fail on CityMenus[3].
            int menuCity = city;
            Engine.RegisterScene(CityMenus[city - 1], () => LevelSelect(menuCity));
        }
        for (int city = 1; city <= 3; city++) {
            for (int number = 1; number <= 12; number++) {
                // The same per-iteration copy, for both the city and the number of each level
                // builder.
                int levelCity = city, levelNumber = number;
                Engine.RegisterScene("Level" + city + "_" + number, () => Level(levelCity, levelNumber));
            }
        }
        Engine.RegisterScene("TouchMenu", TouchMenu);
        Engine.RegisterScene("SwipeMenu", SwipeMenu);
    }

    static void Story() {
        StoryTeller story = MainCamera().AddComponent<StoryTeller>();
        // Three slides at x 0, 20 and 40, in the order StoryTeller receives them.
        story.StorySlides = new[] { Obj("Slide1"), Obj("Slide2", 20), Obj("Slide3", 40) };
    }

    static void Menu() {
        GameObject manager = Obj("CategoriesManager");
        Sound(manager, "Click");
        CategoriesManager categories = manager.AddComponent<CategoriesManager>();
        GameObject dialog = Obj("RateDialog");
        DialogScript script = dialog.AddComponent<DialogScript>();
        script.dialogLabel = Label("DialogText", dialog, "");
        script.okButtonLabel = Label("OK", dialog, "");
        script.cancelButtonLabel = Label("Cancel", dialog, "");
        // These listeners are set before the dialog becomes a prefab. Engine.Clone remaps the
        // targets of a copied UnityEvent, so a copy's OK and Cancel call the copy's own
        // DialogScript.
        Wire(script.okButtonLabel.gameObject, script, "OkClicked");
        Wire(script.cancelButtonLabel.gameObject, script, "CancelClicked");
        // Engine.Prefab takes the dialog and its three labels out of the scene.
        categories.dialogPrefab = Engine.Prefab(dialog);
        Wire(Obj("VillageOfTrees"), categories, "OpenVillageOfTrees");
        Wire(Obj("CityOfPipes"), categories, "OpenCityOfPipes");
        Wire(Obj("HalloweenCity"), categories, "OpenHalloweenCity");
        Wire(Obj("MyStory"), categories, "OpenMyStory");
        // With no parent, the rescued-birds label sits at the scene root.
        RescuedLabel(null);
    }

    static void LevelSelect(int city) {
        GameObject manager = Obj("LevelsManager");
        Sound(manager, "Click");
        LevelsManager levels = manager.AddComponent<LevelsManager>();
        // Sprites for the level buttons' states. Every button built below starts on Locked.
        levels.Passed_Sprite = new Sprite("Passed");
        levels.Locked_Sprite = new Sprite("Locked");
        levels.CurrentLevel_Sprite = new Sprite("Current");
        // Twelve buttons, one per level of the city, each named after its level scene; for
        // example, city 2 gives Level2_5 inside CityMenu.
        levels.LevelsItems = Enumerable.Range(1, 12).Select(number => {
            string level = "Level" + city + "_" + number;
            // The level name goes into the listener as the argument after Load_Level, and again
            // into ButtonData.levelname.
            Button button = Wire(Obj(level), levels, "Load_Level", level);
            button.image.sprite = levels.Locked_Sprite;
            button.gameObject.AddComponent<ButtonData>().levelname = level;
            return button;
        }).ToArray();
        Wire(Obj("Back"), levels, "Go_Back");
        // Unlock1 and Unlock2 both call unlockLevels, with the numbers 1 and 2.
        Wire(Obj("Unlock1"), levels, "unlockLevels", 1);
        Wire(Obj("Unlock2"), levels, "unlockLevels", 2);
    }

    /// <summary>
    /// The layout is the same for every level. The city only picks the menu scene to return to, and
    /// the number goes into LevelData.
    /// </summary>
    static void Level(int city, int number) {
        GameObject levelMenu = LevelMenu();
        GameObject manager = Obj("LevelManager");
        ActionsHandler actions = manager.AddComponent<ActionsHandler>();
        // The tap prompt, tagged TapToFlap, becomes a prefab, so it is not in the scene when the
        // level starts.
        actions.TapToFlapMenu = Engine.Prefab(Obj("TapToFlap", 0, 0, null, "TapToFlap"));
        // The pause menu and each gate's Menu field are the same LevelMenu prefab.
        actions.PauseMenu = levelMenu;
        LevelData data = manager.AddComponent<LevelData>();
        data.MenuSceneName = CityMenus[city - 1];
        data.levelNumber = number;
        IntializationsManager initializations = manager.AddComponent<IntializationsManager>();
        // BlindBird, the gear with its rope and the level GUI all come back as prefabs, so none of
        // them is in the scene when the level starts.
        initializations.BlindBird = Bird();
        initializations.Gear = GearAndRope();
        initializations.LevelGUI = LevelGUI();
        GameObject background = Obj("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<ScrollBackground>().speed = 0.1f;
        // The background is the only transform given in toScale.
        initializations.toScale = new[] { background.transform };
        MainCamera().AddComponent<CameraFlowBird>();
        Wire(Obj("HomeButton"), actions, "goToMenu");

        // The cage stands at x 40. The bird spawn points are at (40, 2), (45, 4) and (50, 6), and
        // the fireworks spawns at x 38 and 42.
        GameObject cage = Obj("Cage", 40);
        cage.AddComponent<Animator>();
        cage.AddComponent<FlyTheBird>().SpawnTransforms = new[] { Obj("BirdSpawn1", 40, 2).transform, Obj("BirdSpawn2", 45, 4).transform, Obj("BirdSpawn3", 50, 6).transform };
        PlayFireworks fireworks = cage.AddComponent<PlayFireworks>();
        fireworks.spwans = new[] { Obj("FireworksSpawn1", 38, 3).transform, Obj("FireworksSpawn2", 42, 3).transform };
        fireworks.fireworks = Engine.Prefab(Obj("Fireworks"));
        // The clip is added after Engine.Prefab returned the same object, so copies made later
        // carry this AudioSource too.
        Sound(fireworks.fireworks, "Firework");
        Sound(cage, "Cheers");
        Sound(cage, "Celebrate");
        Obj("JailedBird", 40, 0, null, "JailedBird").AddComponent<Animator>();

        // Three gates at x 10, 20 and 30 with trigger colliders. The bird's collider is solid, so
        // a hit between the bird and a gate still counts as a trigger.
        for (int i = 1; i <= 3; i++) {
            GameObject gate = Obj("Gate" + i, 10 * i, 0, null, "PassTrigger");
            Collider(gate, true);
            gate.AddComponent<Renderer>();
            gate.AddComponent<RotateTheGear>().Menu = levelMenu;
        }
        // Solid colliders, so a hit between the bird and one of these sends OnCollisionEnter2D
        // with a Collision2D.
        Collider(Obj("Pipe", 8, -3, null, "Pipe"), false);
        Collider(Obj("Bricks", 0, -4.5f, null, "Bricks"), false);
        Collider(Obj("Topfloor", 0, 5, null, "Topfloor"), false);
        Obj("Animal", 20, -4, null, "Animals").AddComponent<Animator>();
        actions.FinalDialog = Obj("FinalDialog");
        // The final dialog is in the scene but starts inactive.
        actions.FinalDialog.SetActive(false);
        Obj("RopeMark", 0, -2).AddComponent<StopRopeMovement>();

        // The chain hangs from (14, 4). ChainStart is its child at local (0, 0), and the chain's
        // trigger stands at x 11, three units before it.
        GameObject chain = Obj("Chain", 14, 4);
        ChainMaker maker = chain.AddComponent<ChainMaker>();
        maker.startPoint = Obj("ChainStart", 0, 0, chain).transform;
        maker.startPoint.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        // Link and stone both come from Hanging as prefabs with a body and a hinge. Only the link
        // is made kinematic.
        maker.chainLink = Hanging("ChainLink");
        maker.chainLink.GetComponent<Rigidbody2D>().isKinematic = true;
        maker.bindedObject = Hanging("Stone");
        maker.chainLength = 3;
        GameObject chainTrigger = Obj("ChainTrigger", 11);
        Collider(chainTrigger, true);
        maker.chainTrigger = chainTrigger.AddComponent<ChainTrigger>();

        GameObject door = Obj("Door", 18);
        Collider(door, true);
        door.AddComponent<OpenDoor>();
        // The hedgehog at (22, −4) gets amplitude 1, omega 3 and an upward direction. The platform
        // at x 25 is given positions at y −1 and 2 and a frequency of 0.5.
        SineWave hedgehog = Obj("Hedgehog", 22, -4).AddComponent<SineWave>();
        hedgehog.amplitude = 1;
        hedgehog.omega = 3;
        hedgehog.direction = new Vector3(0, 1, 0);
        CosineWave platform = Obj("Platform", 25, -1).AddComponent<CosineWave>();
        platform.positionA = new Vector3(25, -1, 0);
        platform.positionB = new Vector3(25, 2, 0);
        platform.frequency = 0.5f;
    }

    /// <summary>
    /// The end-of-level menu: four buttons, three backgrounds and a rescued-birds text, returned as
    /// a prefab.
    /// </summary>
    static GameObject LevelMenu() {
        GameObject menu = Obj("LevelMenu");
        CompleteLevelMenu complete = menu.AddComponent<CompleteLevelMenu>();
        complete.Buttons = new[] {
            Wire(Obj("MenuButton", 0, 0, menu), complete, "loadMenu"),
            Wire(Obj("ResumeButton", 0, 0, menu), complete, "resume"),
            Wire(Obj("ReplayButton", 0, 0, menu), complete, "replay"),
            Wire(Obj("NextButton", 0, 0, menu), complete, "loadNextLevel")
        };
        // Resume (index 1) and Next (index 3) start not interactable, which the click command
        // refuses. Menu and Replay can be clicked.
        complete.Buttons[1].interactable = complete.Buttons[3].interactable = false;
        complete.Backgrounds = new[] { Obj("CompletedBackground", 0, 0, menu), Obj("FailedBackground", 0, 0, menu), Obj("PausedBackground", 0, 0, menu) };
        // All three backgrounds start hidden.
        foreach (GameObject background in complete.Backgrounds) background.SetActive(false);
        complete.rescuedBirds = Label("RescuedText", menu, "You rescued # bird");
        return Engine.Prefab(menu);
    }

    static GameObject Bird() {
        // The Bird tag is what the hit command searches for.
        GameObject bird = Obj("BlindBird", 0, 0, null, "Bird");
        bird.AddComponent<Rigidbody2D>();
        Collider(bird, false);
        bird.AddComponent<AudioSource>();
        BlindBirdController controller = bird.AddComponent<BlindBirdController>();
        controller.FlapSound = new AudioClip("Flap");
        controller.PipeShockSound = new AudioClip("PipeShock");
        controller.GroundShockSound = new AudioClip("GroundShock");
        controller.DieSound = new AudioClip("Die");
        Obj("BirdSprite", 0, 0, bird).AddComponent<Animator>();
        return Engine.Prefab(bird);
    }

    static GameObject GearAndRope() {
        GameObject container = Obj("GearRope", 0, 0, null, "GearRopeContainer");
        Obj("Gear_Disk", 0, 0, container, "Gear").AddComponent<FollowObject>();
        GameObject rope = Obj("Rope", 1, 0, container);
        // The rope lies one unit right of the gear and is stretched eight times along x.
        rope.transform.localScale = new Vector3(8, 1, 1);
        ScrollRope scroll = rope.AddComponent<ScrollRope>();
        scroll.speed = 1;
        scroll.gearSound = new AudioClip("Gear");
        rope.AddComponent<FollowObject>();
        rope.AddComponent<Renderer>();
        rope.AddComponent<AudioSource>();
        return Engine.Prefab(container);
    }

    /// <summary>
    /// The level HUD: a pause button wired to LevelGUIScript, the rescued-birds label, and a
    /// GUITexture pause button at local y 1.
    /// </summary>
    static GameObject LevelGUI() {
        GameObject gui = Obj("LevelGUI", 0, 0, null, "LevelGUI");
        Wire(Obj("PauseGameButton", 0, 0, gui), gui.AddComponent<LevelGUIScript>(), "PauseTheGame");
        RescuedLabel(gui);
        GameObject touchPause = Obj("TouchPauseButton", 0, 1, gui);
        ButtonData data = touchPause.AddComponent<ButtonData>();
        data.TagID = "1001";
        data.Normal = new Texture2D("PauseNormal");
        data.Hover = new Texture2D("PauseHover");
        data.Disbaled = new Texture2D("PauseDisabled");
        GUITexture texture = touchPause.AddComponent<GUITexture>();
        texture.texture = data.Normal;
        // Drawn 80 by 80 pixels at inset (10, −90), starting on the Normal texture.
        texture.pixelInset = new Rect(10, -90, 80, 80);
        touchPause.AddComponent<ButtonsHandler>();
        Sound(touchPause, "Click");
        return Engine.Prefab(gui);
    }

    static void TouchMenu() {
        GameObject manager = Obj("MainMenuManager");
        Sound(manager, "Click");
        manager.AddComponent<MainMenuManager>().MenuItems = new[] { "Menu", "Story" }.Select((scene, i) => {
            GUITexture item = Obj(scene + "Item").AddComponent<GUITexture>();
            // With x = 300 + 400 × i, Menu sits at x 300 and Story at x 700, each 200 by 100 at y
            // 300.
            item.pixelInset = new Rect(300 + 400 * i, 300, 200, 100);
            ButtonData data = item.gameObject.AddComponent<ButtonData>();
            data.levelname = scene;
            data.Normal = new Texture2D(scene + "Normal");
            data.Hover = new Texture2D(scene + "Hover");
            item.texture = data.Normal;
            return item;
        }).ToArray();
    }

    static void SwipeMenu() {
        GameObject menu = Obj("SwipeGUIMenu");
        Sound(menu, "Swipe");
        Sound(menu, "Click");
        SwipeGUIMenu swipe = menu.AddComponent<SwipeGUIMenu>();
        swipe.debugtext = Obj("DebugText").AddComponent<GUIText>();
        swipe.Menus = new[] { "GreenLandMenu", "CityMenu", "HalloweenMenu", "Story", "Menu" };
        // Five items, Item0 to Item4, one per entry of Menus, all at (0.5, 0.5), each with a
        // texture named after its scene.
        swipe.menuitems = swipe.Menus.Select((scene, i) => {
            GUITexture item = Obj("Item" + i, 0.5f, 0.5f).AddComponent<GUITexture>();
            item.texture = new Texture2D(scene);
            return item;
        }).ToArray();
        // CurrentFocusedMenuItem starts at −1, and MenuSwipe is given the same GUIText as
        // SwipeGUIMenu.
        swipe.CurrentFocusedMenuItem = -1;
        Obj("MenuSwipe").AddComponent<MenuSwipe>().debugtext = swipe.debugtext;
    }

    /// <summary>
    /// Parents before positioning, so x and y are local to the parent, and world coordinates when
    /// there is none. z is always 0.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged") {
        GameObject created = new GameObject(name) { tag = tag };
        if (parent != null) created.transform.parent = parent.transform;
        created.transform.localPosition = new Vector3(x, y, 0);
        return created;
    }

    /// <summary>
    /// Each scene that needs a camera builds its own, at z −10 and tagged MainCamera.
    /// </summary>
    static GameObject MainCamera() {
        GameObject camera = Obj("Main Camera", 0, 0, null, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>
    /// Adds a Button and an Image, plus one listener whose data is the method name followed by any
    /// arguments. The Button is returned so callers can keep or adjust it.
    /// </summary>
    static Button Wire(GameObject buttonObject, Object target, string method, params object[] arguments) {
        Button button = buttonObject.AddComponent<Button>();
        buttonObject.AddComponent<Image>();
        button.onClick.AddListener(target, new object[] { method }.Concat(arguments).ToArray());
        return button;
    }

    /// <summary>
    /// Adds a child object with a Text component holding the given string.
    /// </summary>
    static Text Label(string name, GameObject parent, string text) {
        Text label = Obj(name, 0, 0, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void RescuedLabel(GameObject parent) {
        Text label = Label("RescuedBirds", parent, "Rescued # bird");
        // The GuiSettings component points back at the label it sits on.
        label.gameObject.AddComponent<GuiSettings>().rescuedBirdText = label;
    }

    /// <summary>
    /// Each call adds a separate AudioSource, so the cage ends up with two: Cheers and Celebrate.
    /// </summary>
    static void Sound(GameObject owner, string clip) {
        owner.AddComponent<AudioSource>().clip = new AudioClip(clip);
    }

    static void Collider(GameObject owner, bool trigger) {
        owner.AddComponent<Collider2D>().isTrigger = trigger;
    }

    /// <summary>
    /// A physics body with a hinge, taken out of the scene as a prefab.
    /// </summary>
    static GameObject Hanging(string name) {
        GameObject hanging = Obj(name);
        hanging.AddComponent<Rigidbody2D>();
        hanging.AddComponent<HingeJoint2D>();
        return Engine.Prefab(hanging);
    }
}
