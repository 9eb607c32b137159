/*
 * Builds the MainMenu scene in code. Build first calls Kept so the objects kept across loads
 * exist, then creates the camera, the tappable character, the UI root and the MainMenu component,
 * and fills MainMenu's fields with the objects and prefabs it makes. Private helpers build the
 * world, level, holder and tutorial prefabs, which are handed to the components that hold them.
 * ArmoryScene.Build must run before the packs, the world pack and the Armory child are read.
 * ScreenSizeSupport is wired after that because it needs ArmoryScene's objects, and the UI root is
 * moved only at the very end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host {

    // The MainMenu scene: the objects kept across loads, the camera with the menu music, the menu
    // character, the world and level views with their prefabs, settings, story, tutorial, quit
    // dialog and screen-size support; the armory and shops come from ArmoryScene.
    public static class MainMenuScene {

        public static void Build() {
            // On a reload of this scene Kept finds the existing objects and creates nothing new.
            Kept();

            GameObject camera = Obj("Main Camera", null);
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 1f, -5f);
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioSource>().clip = Clip("MenuMusic");
            camera.AddComponent<SoundVibrationController>();

            // The character, seen by its own camera from where the main camera stands, so that a
            // tap at a body part's shown screen position hits it.
            GameObject p1w = Obj("P1W", null);
            p1w.AddComponent<Animator>();
            P1WMenuAnimations animations = p1w.AddComponent<P1WMenuAnimations>();
            GameObject p1wCamera = Obj("P1WCamera", p1w);
            p1wCamera.transform.localPosition = new Vector3(0f, 1f, -5f);
            // P1WMenuAnimations is given this child camera through its cam field.
            animations.cam = p1wCamera.AddComponent<Camera>();
            // Each part is a 0.3-unit box collider at a local (x, y) under P1W with z = 0.
            // Negative x is the character's right side, as the trailing notes show.
            BodyPart(p1w, "P1W_Bones19", 0f, 1.8f);          // head
            BodyPart(p1w, "P1W_Bones36", 0f, 1.2f);          // chest
            BodyPart(p1w, "P1W_Bones29", -0.4f, 1.45f);      // right shoulder
            BodyPart(p1w, "P1W_Bones13", 0.4f, 1.45f);       // left shoulder
            BodyPart(p1w, "P1W_Cotrollers09", -0.7f, 0.9f);  // right hand
            BodyPart(p1w, "P1W_Cotrollers10", 0.7f, 0.9f);   // left hand
            BodyPart(p1w, "P1W_Cotrollers06", 0f, 0.7f);     // crotch
            BodyPart(p1w, "P1W_Cotrollers20", -0.3f, 0.1f);  // right foot
            BodyPart(p1w, "P1W_Cotrollers19", 0.3f, 0.1f);   // left foot

            GameObject uiRoot = Obj("UIRoot", null);
            // The root is kept in a local because ScreenSizeSupport's mainRoot takes it further
            // down.
            UIRoot root = uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<ScreenSize>();
            GameObject mainMenuUI = Obj("MainMenuUI", uiRoot);
            UITexture background = Add<UITexture>("Background", mainMenuUI);
            // The rays spin with a z of -20. The loading spinner below gets -180, nine times this
            // value.
            Sprite("Rays", background.gameObject, "Rays").gameObject.AddComponent<RotateObject>().z = -20f;

            MainMenu menu = Obj("MainMenu", uiRoot).AddComponent<MainMenu>();
            menu.mainMenuUI = mainMenuUI;
            menu.P1W = p1w;
            // The loading background hangs from UIRoot, beside MainMenuUI rather than inside it,
            // and ScreenSizeSupport gets it as well.
            UITexture loading = Add<UITexture>("LoadingBackground", uiRoot);
            menu.loadingBackground = loading.gameObject;
            Sprite("Spinner", menu.loadingBackground, "Loading").gameObject.AddComponent<RotateObject>().z = -180f;

            // Worlds: one card per world in a grid; levels: holders of six in a scrolled grid.
            menu.worldScrollController = Obj("WorldScrollController", mainMenuUI);
            menu.worldWindow = Obj("WorldWindow", menu.worldScrollController);
            menu.worldWindow.AddComponent<UIScrollView>();
            menu.worldParent = Obj("Worlds", menu.worldWindow);
            // Each world card takes a 600-unit cell in the horizontal grid.
            menu.worldParent.AddComponent<UIGrid>().cellWidth = 600f;
            menu.worldButtons = Obj("WorldButtons", mainMenuUI);

            // The level controller and its buttons are created with false, as are the Settings,
            // Story, quit and credits panels. The world side is created without it.
            menu.levelScrollController = Obj("LevelScrollController", mainMenuUI, false);
            menu.levelParent = Obj("Levels", menu.levelScrollController);
            menu.levelParent.AddComponent<UIScrollView>();
            // A level cell is 900 wide. A holder of three 250-unit columns is 750 wide, which
            // leaves 150 of each cell as a gap.
            menu.levelParent.AddComponent<UIGrid>().cellWidth = 900f;
            menu.levelParent.AddComponent<SpringPanel>().enabled = false;
            menu.levelParent.AddComponent<ResetScroller>();
            menu.levelButtons = Obj("LevelButtons", menu.levelScrollController, false);
            GameObject back = ClickButton("Back", menu.levelButtons);
            // Back is wired with Switch between the world and level buttons, and it also sends
            // Activate to MainMenu.
            Switch(back, menu.worldButtons, menu.levelButtons);
            Message(back, menu.gameObject, "Activate");

            menu.level_prefab = LevelPrefab("Level", "Level", true);
            // The locked variant is built with playable false, so it gets no BoxCollider,
            // LevelScript or goToLevel message. It only drags the scroll view and shows its
            // labels.
            menu.level_prefab_locked = LevelPrefab("LevelLocked", "LevelLocked", false);
            // The two level prefabs and the holder prefab are stored in WorldScript on the world
            // prefab.
            menu.world_prefab = WorldPrefab(menu.level_prefab, menu.level_prefab_locked, HolderPrefab());

            // The quit dialog that Escape opens; its buttons call QuitGame and DontQuitGame.
            menu.quitSceneRoot = Popup("QuitScene", uiRoot);
            // PlaySoundOnStart is given the Popup clip to play for the dialog.
            menu.quitSceneRoot.AddComponent<PlaySoundOnStart>().sound = Clip("Popup");
            Message(ClickButton("Yes", menu.quitSceneRoot), menu.gameObject, "QuitGame");
            Message(ClickButton("No", menu.quitSceneRoot), menu.gameObject, "DontQuitGame");

            // Settings returns its panel, and Story needs that panel to find MainButtons/Buttons.
            // Settings must therefore be built first.
            GameObject settings = Settings(uiRoot, menu.worldButtons);
            Story(uiRoot, settings);

            ShowMainMenuTutorial tutorial = ClickButton("TutorialButton", menu.worldButtons).AddComponent<ShowMainMenuTutorial>();
            tutorial.tutorialPrefab = TutorialPrefab();

            // ArmoryScene builds under uiRoot and mainMenuUI. Packs and WorldsPack are read only
            // after it returns.
            ArmoryScene.Build(uiRoot, mainMenuUI);
            menu.packs = ArmoryScene.Packs;
            menu.worldPack = ArmoryScene.WorldsPack;

            // What ScreenSizeSupport fits to the screen: the menu, the packs shop, the buy-coins panel.
            ScreenSizeSupport support = uiRoot.AddComponent<ScreenSizeSupport>();
            support.mainRoot = root;
            support.mainBackground = background.gameObject;
            support.mainP1w = p1w;
            support.loadingBackground = loading.gameObject;
            // The packs object gets its own UIRoot, and its Shop child gets an anchor, the same
            // pattern used for buy-coins below.
            support.packRoot = menu.packs.AddComponent<UIRoot>();
            support.packHolder = menu.packs.transform.Find("Shop").gameObject;
            support.packHolder.AddComponent<UIAnchor>();
            support.packBackground = Sprite("Background", menu.packs, "PacksBackground").gameObject;
            // The Armory child is looked up by name under uiRoot, and its ArmoryGlobals supplies
            // the buy-coins root.
            GameObject buyCoins = uiRoot.transform.Find("Armory").GetComponent<ArmoryGlobals>().buyCoinsRoot;
            support.buyCoinsRoot = buyCoins.AddComponent<UIRoot>();
            support.buyP1w = Add<UIAnchor>("P1W", buyCoins).gameObject;
            support.buyHolder = buyCoins;
            buyCoins.AddComponent<UIAnchor>();
            support.buyBackground = Add<UITexture>("Background", buyCoins).gameObject;

            // The UI, once built, behind the cameras so that no ray from them meets its colliders.
            uiRoot.transform.position = new Vector3(0f, 0f, -1000f);
        }

        // CopyDB and GameInfomration live across scene loads; made on the first load only.
        public static void Kept() {
            // GameInfomration is checked through its static instance, while CopyDB is checked by
            // object name.
            if (!GameInfomration.gameInfomrationInst) Obj("GameInfomration", null).AddComponent<GameInfomration>();
            if (GameObject.Find("CopyDB") != null) return;
            CopyDBFile copy = Obj("CopyDB", null).AddComponent<CopyDBFile>();
            // A splash scene would have run CopyDBFile's Start a frame before the menu reads the
            // database; here its Start runs to the end now, once.
            IEnumerator start = (IEnumerator)Engine.Call(copy, "Start", null);
            while (start.MoveNext()) {
            }
            // The component is disabled once its Start has been drained, so Unity does not begin
            // it again while it stays disabled.
            copy.enabled = false;
        }

        static void BodyPart(GameObject p1w, string name, float x, float y) {
            GameObject part = Obj(name, p1w);
            part.transform.localPosition = new Vector3(x, y, 0f);
            part.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        }

        static GameObject ClickButton(string name, GameObject parent) {
            GameObject go = Button(name, parent);
            // Every button made through here plays the Click clip via ClickSoundPlay.
            go.AddComponent<ClickSoundPlay>().Sound_Click = Clip("Click");
            return go;
        }

        static GameObject Popup(string name, GameObject parent) {
            GameObject go = Obj(name, parent, false);
            // Popups scale up from zero over 0.3 seconds, and TweenScaleReset sits beside the
            // tween.
            TweenScale scale = go.AddComponent<TweenScale>();
            scale.from = Vector3.zero;
            scale.duration = 0.3f;
            go.AddComponent<TweenScaleReset>();
            return go;
        }


        // A world card with what MainMenu.LoadWorlds and WorldScript look up.
        static GameObject WorldPrefab(GameObject level, GameObject levelLocked, GameObject holder) {
            GameObject world = Sprite("World", null, "world1").gameObject;
            world.AddComponent<BoxCollider>();
            world.AddComponent<ClickSoundPlay>().Sound_Click = Clip("Click");
            // A tap on the card sends LoadLevels to the card itself.
            Message(world, world, "LoadLevels");
            WorldScript script = world.AddComponent<WorldScript>();
            script.levelPrefab = level;
            script.levelPrefabLocked = levelLocked;
            script.holderPrefab = holder;
            Label("WorldName", world, "");
            GameObject egg = Sprite("Egg", world, "Egg").gameObject;
            // StarLabels is put on the label inside the egg sprite.
            Label("Label", egg, "").gameObject.AddComponent<StarLabels>();
            Label("Number", Sprite("Frenzy", world, "Frenzy").gameObject, "");
            ResetParticle particles = world.AddComponent<ResetParticle>();
            particles.particles = new List<GameObject>();
            // Two monuments are built, each with a hidden icon and a particle ray. The ray is
            // added to ResetParticle's list, so the list ends up holding two rays.
            for (int i = 1; i <= 2; i++) {
                GameObject monument = Obj("Monument" + i, world);
                GameObject icon = Sprite("Icon", monument, "").gameObject;
                icon.SetActive(false);
                GameObject ray = Obj("Ray", icon);
                ray.AddComponent<ParticleSystem>();
                ray.AddComponent<CycleMonumentRay>();
                particles.particles.Add(ray);
                Label("Name", monument, "");
                Label("Unknown", monument, "Unknown");
            }
            // The Locked overlay starts hidden.
            Sprite("Locked", world, "Locked").gameObject.SetActive(false);
            return Prefab(world);
        }

        // A level button: number, frenzy count and three stars, dragging the level scroll view.
        static GameObject LevelPrefab(string name, string sprite, bool playable) {
            GameObject level = Sprite(name, null, sprite).gameObject;
            level.AddComponent<UIDragScrollView>();
            if (playable) {
                level.AddComponent<BoxCollider>();
                level.AddComponent<ClickSoundPlay>().Sound_Click = Clip("Click");
                level.AddComponent<LevelScript>();
                Message(level, level, "goToLevel");
            }
            Label("LevelN", level, "");
            // The Number label and all three stars start hidden. Only LevelN is left showing.
            Label("Number", level, "").gameObject.SetActive(false);
            GameObject stars = Obj("Stars", level);
            for (int i = 1; i <= 3; i++) Sprite("Star" + i, stars, "Star").gameObject.SetActive(false);
            return Prefab(level);
        }

        static GameObject HolderPrefab() {
            GameObject holder = Obj("Holder", null);
            UIGrid grid = holder.AddComponent<UIGrid>();
            // Three per line at 250 units each means six levels lay out as two rows, 750 wide by
            // 500 high.
            grid.maxPerLine = 3;
            grid.cellWidth = 250f;
            grid.cellHeight = 250f;
            return Prefab(holder);
        }

        // Settings: sound and vibration toggles, credits, other games, the story and a reset.
        static GameObject Settings(GameObject uiRoot, GameObject worldButtons) {
            GameObject panel = Obj("Settings", uiRoot, false);
            SettingsMainMenu settings = panel.AddComponent<SettingsMainMenu>();
            GameObject settingsButton = ClickButton("SettingsButton", worldButtons);
            // The settings button sends DelayedShow to itself, and StartWithDelay, targeting the
            // panel, waits 0.3 seconds.
            StartWithDelay open = settingsButton.AddComponent<StartWithDelay>();
            Message(settingsButton, settingsButton, "DelayedShow");
            open.target = panel;
            open.timeDelay = 0.3f;
            settings.mainButtons = Obj("MainButtons", panel);
            settings.buttons = Obj("Buttons", settings.mainButtons);
            // The button strip slides 2000 units left over 0.5 seconds and then calls
            // CreditsTweenFinished on the panel. It starts disabled.
            TweenPosition slide = settings.buttons.AddComponent<TweenPosition>();
            slide.to = new Vector3(-2000f, 0f, 0f);
            slide.duration = 0.5f;
            slide.eventReceiver = panel;
            slide.callWhenFinished = "CreditsTweenFinished";
            slide.enabled = false;
            // Message returns the button it wires, so the icon sprite is created as that button's
            // child. The Sound button sends ToggleSound to the panel.
            settings.soundIcon = Sprite("Icon", Message(ClickButton("Sound", settings.buttons), panel, "ToggleSound"), "SoundOn").gameObject;
            settings.vibrationIcon = Sprite("Icon", Message(ClickButton("Vibration", settings.buttons), panel, "ToggleVibration"), "VibrationOn").gameObject;
            Message(ClickButton("Credits", settings.buttons), panel, "Credits");
            Message(ClickButton("OtherGames", settings.buttons), panel, "OtherGames");
            // Reset, then the menu loaded again to show the new game.
            GameObject reset = ClickButton("Reset", settings.buttons);
            reset.AddComponent<ResetGame>();
            Message(reset, reset, "ResetTheGame");
            reset.AddComponent<GoToScene>().sceneName = "MainMenu";
            // Close is wired with Switch, with null in the slot where other calls pass the object
            // to show.
            Switch(ClickButton("Close", settings.mainButtons), null, panel);

            settings.creditsScene = Obj("Credits", panel, false);
            TweenPosition rise = settings.creditsScene.AddComponent<TweenPosition>();
            // The credits panel rises from 1500 units below, and TweenPositionReset sits beside
            // its tween.
            rise.from = new Vector3(0f, -1500f, 0f);
            settings.creditsScene.AddComponent<TweenPositionReset>();
            Label("Text", settings.creditsScene, "PNamNam");
            Switch(ClickButton("Back", settings.creditsScene), settings.mainButtons, settings.creditsScene);
            return panel;
        }

        // The story told in the menu: three panels sliding in, three clips, then a fade back to the settings.
        static void Story(GameObject uiRoot, GameObject settings) {
            GameObject panel = Obj("StoryPanel", uiRoot, false);
            StoryMainMenu story = panel.AddComponent<StoryMainMenu>();
            story.stories = new List<GameObject>();
            for (int i = 1; i <= 3; i++) {
                GameObject page = Sprite("Story" + i, panel, "Story" + i).gameObject;
                TweenPosition slide = page.AddComponent<TweenPosition>();
                slide.from = new Vector3(2000f, 0f, 0f);
                // The pages start sliding in from 2000 units right at 0, 8 and 17 seconds, so the
                // gaps between them are 8 and then 9 seconds.
                slide.delay = i == 1 ? 0f : i == 2 ? 8f : 17f;
                story.stories.Add(page);
            }
            story.sound_Story1 = Clip("Story1");
            story.sound_Story2 = Clip("Story2");
            story.sound_Story3 = Clip("Story3");
            // Back, as the fade's end, closes the story back to the settings.
            GoToScene goBack = panel.AddComponent<GoToScene>();
            // GoToScene on the panel holds both panels. The Back button and the end of the fade
            // both send ReturntoSetting to the panel.
            goBack.storyScene = panel;
            goBack.settingsScene = settings;
            Message(ClickButton("Back", panel), panel, "ReturntoSetting");
            story.fadeOut = Sprite("FadeOut", panel, "Black").gameObject;
            story.fadeOut.SetActive(false);
            TweenAlpha fade = story.fadeOut.AddComponent<TweenAlpha>();
            fade.from = 0f;
            fade.eventReceiver = panel;
            fade.callWhenFinished = "ReturntoSetting";
            story.fadeOut.AddComponent<TweenAlphaReset>();
            // The path MainButtons/Buttons relies on the names used in Settings. If either is
            // renamed, Find returns null and this line throws.
            Switch(ClickButton("Story", settings.transform.Find("MainButtons/Buttons").gameObject), panel, settings);
        }

        // The menu tutorial: pages shown one after the other, the last one removes the tutorial.
        static GameObject TutorialPrefab() {
            GameObject tutorial = Obj("MainMenuTutorial", null);
            AdjustTutorialSceenSize adjust = tutorial.AddComponent<AdjustTutorialSceenSize>();
            // The tutorial carries its own UIRoot, which AdjustTutorialSceenSize receives along
            // with its background and both holders.
            adjust.tutorialRoot = tutorial.AddComponent<UIRoot>();
            adjust.tutorialBackground = Sprite("Background", tutorial, "TutorialBackground").gameObject;
            adjust.tutorialHolder = Add<UIAnchor>("Holder", tutorial).gameObject;
            adjust.tutorialHolder1 = Add<UIAnchor>("Holder1", tutorial).gameObject;
            GameObject[] pages = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                pages[i] = Sprite("Page" + (i + 1), adjust.tutorialHolder, "MenuTutorial" + (i + 1)).gameObject;
                // Only the first page starts active.
                pages[i].SetActive(i == 0);
                TweenScale scale = pages[i].AddComponent<TweenScale>();
                scale.from = Vector3.zero;
                scale.duration = 0.3f;
            }
            // Next shows the next page with its scale tween replayed; the last one, as Skip, ends it.
            for (int i = 0; i < 3; i++) {
                // Each page's nextTutorial is the following page. For the last page it is the
                // tutorial root itself.
                pages[i].AddComponent<ActivateDeactivate>().nextTutorial = i < 2 ? pages[i + 1] : tutorial;
                GameObject next = ClickButton("Next", pages[i]);
                // Next sends SetNextTutorial to its own page and ResetScaleTween to the following
                // page. The last Next sends only DestroyTutorial.
                if (i < 2) Message(Message(next, pages[i], "SetNextTutorial"), pages[i + 1], "ResetScaleTween");
                else Message(next, pages[i], "DestroyTutorial");
            }
            // Skip sits under Holder1, outside the pages, and points nextTutorial at the root as
            // the last page does.
            GameObject skip = ClickButton("Skip", adjust.tutorialHolder1);
            skip.AddComponent<ActivateDeactivate>().nextTutorial = tutorial;
            Message(skip, skip, "DestroyTutorial");
            return Prefab(tutorial);
        }
    }
}
