/*
 * Drives the main menu, Story and Ending scenes through a Session that runs typed commands such as
 * show, click, wait, load, key, tap, screen and send, and returns what they logged as text. Each
 * test checks that text, objects found through Game.Resolve, and state kept in PlayerPrefs,
 * DatabaseGetter and the GameInfomration singleton. Every test builds a new Session. Tests that
 * need saved progress seed it first, then run "load MainMenu" with a short wait so the menu
 * rebuilds from it. Tests that change the screen size put back 1280 by 720 in a finally block.
 */
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

// The main menu, the Story and Ending scenes, driven by typed commands.
public class MainMenuTests {

    /// <summary>
    /// Returns false both when the path resolves to nothing and when the object or any parent is
    /// inactive, so a false result does not tell a missing object from a hidden one.
    /// </summary>
    static bool Active(string path) {
        GameObject go = Game.Resolve(path);
        return go != null && go.activeInHierarchy;
    }

    [Fact]
    public void WorldCardsShowProgressAndLockedWorldsGrey() {
        Session s = new Session();
        // With no progress saved, the counters on the first card read zero and its monument shows
        // the Unknown placeholder.
        string shown = s.Run("show Worlds");
        Assert.Contains("WorldName \"WORLD 1\"", shown);
        Assert.Contains("Label \"0/48\"", shown);
        Assert.Contains("Number \"0/60\"", shown);
        Assert.Contains("Unknown \"Unknown\"", shown);
        // The locked second card is tinted 0.5 grey, which is the Color.gray checked on its sprite
        // next.
        Assert.Contains("World(Clone) [world2] colour 0.5 0.5 0.5", shown);
        GameObject world2 = Game.Resolve("Worlds/World(Clone)#2");
        Assert.Equal(Color.gray, world2.GetComponent<UISprite>().color);
        // Locked and Egg/Label are read with activeSelf because the card's own state is what
        // matters here, while the first, unlocked card must have its Locked child hidden in the
        // hierarchy.
        Assert.True(world2.transform.Find("Locked").gameObject.activeSelf);
        Assert.False(world2.transform.Find("Egg/Label").gameObject.activeSelf);
        Assert.False(Active("Worlds/World(Clone)/Locked"));
        // The game information singleton has its armory weapon and hint lists filled by the time
        // the menu is up.
        Assert.NotEmpty(GameInfomration.gameInfomrationInst.armoryWeaponsInformation);
        Assert.NotEmpty(GameInfomration.gameInfomrationInst.hints);

        // A monument once unlocked; the worlds pack by its pref, then the packs shop.
        DatabaseGetter.UnlockMonument(1, 1);
        PlayerPrefs.SetInt("WorldPacks", 1);
        // The 0.1 second wait lets the menu's start-up run before the monument card is listed.
        string again = s.Run("load MainMenu", "wait 0.1", "show Worlds/World(Clone)/Monument1");
        // The expected monument name is read from the database rather than written out, so the
        // test follows whatever name is stored.
        string monument = DatabaseGetter.GetWorldAndLevelLockInformation()[0].first_monument_name;
        Assert.Contains("Main Camera plays MenuMusic", again);
        Assert.Contains("Icon [" + monument + "]", again);
        Assert.Contains("Name \"" + monument + "\"", again);
        Assert.DoesNotContain("Unknown", again);
        // With WorldsPack set to 1 the first reload offers the worlds pack instead of the packs
        // shop; the following reload shows the Packs shop again.
        Assert.True(ArmoryScene.WorldsPack.activeSelf);
        Assert.False(ArmoryScene.Packs.activeSelf);
        s.Run("load MainMenu", "wait 0.1");
        Assert.True(ArmoryScene.Packs.activeSelf);
    }

    [Fact]
    public void OpeningAWorldBuildsItsLevelsOrOffersTheWorldsPack() {
        Session s = new Session();
        // Clicking the locked second card opens the worlds pack offer and builds no levels.
        s.Run("click Worlds/World(Clone)#2");
        Assert.True(ArmoryScene.WorldsPack.activeSelf);
        Assert.False(Active("Levels"));

        DatabaseGetter.SetLevelStars(2, 1, 1);
        DatabaseGetter.UnlockLevel(17, 1);
        // Setting ShowPacks to 0 keeps the packs shop from covering the menu on reload, so the
        // world card can be clicked directly; the settings test, which does not set it, has to
        // close Packs first.
        PlayerPrefs.SetInt("ShowPacks", 0);
        string shown = s.Run("load MainMenu", "wait 0.1", "click Worlds/World(Clone)", "show Levels");
        Assert.Equal(1, GameInfomration.gameInfomrationInst.world);
        Assert.Equal(3, Game.Resolve("Levels").transform.childCount);   // 17 levels: 6 + 6 + 5
        // The first holder is full at six cards, so three holders are needed for 17 levels.
        Assert.Equal(6, Game.Resolve("Levels/Holder(Clone)").transform.childCount);
        Assert.True(Active("Holder(Clone)/Level(Clone)/Stars/Star2"));
        Assert.False(Active("Holder(Clone)/Level(Clone)/Stars/Star3"));
        // Carriage returns are stripped so the newline in the expected text matches on every
        // platform.
        Assert.Contains("LevelLocked(Clone) [LevelLocked]\n      LevelN \"2\"", shown.Replace("\r", ""));
        Assert.Contains("Level(Clone) [frenzy-]\n      Number \"0/60\"", shown.Replace("\r", ""));
        // Opening a world swaps the world button bar for the level button bar.
        Assert.True(Active("LevelButtons"));
        Assert.False(Active("WorldButtons"));
    }

    [Fact]
    public void BackRebuildsTheWorldCards() {
        Session s = new Session();
        s.Run("click Worlds/World(Clone)");
        // Opening a world empties the world cards; Back rebuilds all three and empties the level
        // list again.
        Assert.Equal(0, Game.Resolve("Worlds").transform.childCount);
        s.Run("click LevelButtons/Back");
        Assert.Equal(3, Game.Resolve("Worlds").transform.childCount);
        Assert.Equal(0, Game.Resolve("Levels").transform.childCount);
        Assert.True(Active("WorldButtons/SettingsButton"));
        Assert.False(Active("LevelScrollController"));
    }

    [Fact]
    public void ALevelButtonStartsGamePlayWithItsLevel() {
        Session s = new Session();
        DatabaseGetter.UnlockLevel(3, 1);
        PlayerPrefs.SetInt("ShowPacks", 0);
        // The second open level card is clicked; the singleton carries the chosen level and world
        // into the GamePlay scene.
        string output = s.Run("load MainMenu", "wait 0.1", "click Worlds/World(Clone)", "click Holder(Clone)/Level(Clone)#2");
        Assert.Contains("Application.LoadLevel(GamePlay)", output);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(3, GameInfomration.gameInfomrationInst.Level);
        Assert.Equal(1, GameInfomration.gameInfomrationInst.world);
    }

    [Fact]
    public void EscapeOpensTheQuitDialog() {
        Session s = new Session();
        // Escape opens the quit dialog with the popup sound; No hides it and Yes quits.
        string output = s.Run("key Escape");
        Assert.Contains("NGUI Sound plays Popup", output);
        Assert.True(Active("QuitScene"));
        s.Run("click QuitScene/No");
        Assert.False(Active("QuitScene"));
        Assert.Contains("Application.Quit", s.Run("key Escape", "click QuitScene/Yes"));
    }

    [Fact]
    public void SettingsToggleSoundVibrationAndShowCredits() {
        Session s = new Session();
        Assert.Equal("", s.Run("show Settings/MainButtons"));   // nothing listed under a hidden parent
        // The half-second wait lets the settings panel appear, since it shows only after a short
        // delay.
        s.Run("click SettingsButton", "wait 0.5");
        string output = s.Run("click Settings/MainButtons/Buttons/Sound", "click Settings/MainButtons/Buttons/Vibration", "show Settings");
        // One click on each toggle mutes the listener, switches both icons to their Off sprites
        // and stores 1 under Audio and Vibration.
        Assert.Contains("AudioListener.volume = 0", output);
        Assert.Contains("Icon [SoundOff]", output);
        Assert.Contains("Icon [VibrationOff]", output);
        Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vibration"));
        Assert.Contains("Application.OpenURL(", s.Run("click Settings/MainButtons/Buttons/OtherGames"));

        // Credits take between 0.3 and 0.6 seconds to appear, and the main buttons are hidden once
        // they do.
        s.Run("click Settings/MainButtons/Buttons/Credits", "wait 0.3");
        Assert.False(Active("Settings/Credits"));
        s.Run("wait 0.3");
        Assert.True(Active("Settings/Credits"));
        Assert.False(Active("Settings/MainButtons"));

        // The mute outlives a reload because the stored Audio value is applied when the menu
        // loads; clicking Sound again brings the volume back to 1.
        Assert.Contains("AudioListener.volume = 0", s.Run("load MainMenu", "wait 0.1"));
        Assert.Contains("AudioListener.volume = 1", s.Run("click Packs/Close", "click SettingsButton", "wait 0.5", "click Settings/MainButtons/Buttons/Sound"));
    }

    [Fact]
    public void StoryIsToldInThreeClipsInTheMenuAndInItsScene() {
        Session s = new Session();
        s.Run("click SettingsButton", "wait 0.5");
        // Story1 starts at once and Story2 only between 7.9 and 8.1 seconds later.
        string output = s.Run("click Settings/MainButtons/Buttons/Story", "wait 7.9");
        Assert.Contains("Main Camera stops", output);
        Assert.Contains("plays Story1", output);
        Assert.DoesNotContain("Story2", output);
        Assert.Contains("plays Story2", s.Run("wait 0.2"));
        // Back stops the story sound, resumes the menu music and returns to Settings before the
        // third clip is reached.
        output = s.Run("click StoryPanel/Back", "wait 9");
        Assert.Contains("NGUI Sound stops", output);
        Assert.Contains("Main Camera plays MenuMusic", output);
        Assert.DoesNotContain("Story3", output);
        Assert.True(Active("Settings"));

        // Left to run, the third clip has started by 25.1 seconds and the fade-out is showing; 1.1
        // seconds later the panel is gone.
        output = s.Run("click Settings/MainButtons/Buttons/Story", "wait 25.1");
        Assert.Contains("plays Story3", output);
        Assert.True(Active("StoryPanel/FadeOut"));
        s.Run("wait 1.1");
        Assert.False(Active("StoryPanel"));
        // Leaving the menu with the story open: its OnDisable runs once, while the camera stands.
        output = s.Run("click Settings/MainButtons/Buttons/Story", "load Ending");
        Assert.Single(Regex.Matches(output, "plays MenuMusic"));
        // Loading Ending while the story is open must not log an exception.
        Assert.DoesNotContain("Exception", output);

        // The Story scene plays the same three clips in order, then loads the main menu after its
        // fade; Skip loads it at once.
        output = s.Run("load Story", "wait 25.1");
        Assert.Matches("Story1(.|\n)*Story2(.|\n)*Story3", output);
        Assert.True(Active("FadeOut"));
        Assert.Contains("Application.LoadLevel(MainMenu)", s.Run("wait 1.1"));
        Assert.Contains("Application.LoadLevel(MainMenu)", s.Run("load Story", "wait 1", "click Skip"));
    }

    [Fact]
    public void MenuTutorialPagesThenDestroyed() {
        Session s = new Session();
        // Opening the tutorial stops the menu music.
        Assert.Contains("Main Camera stops", s.Run("click TutorialButton"));
        Assert.True(Active("MainMenuTutorial(Clone)/Holder/Page1"));
        s.Run("click MainMenuTutorial(Clone)/Holder/Page1/Next");
        Assert.False(Active("MainMenuTutorial(Clone)/Holder/Page1"));
        GameObject page2 = Game.Resolve("MainMenuTutorial(Clone)/Holder/Page2");
        Assert.True(page2.GetComponent<TweenScale>().enabled);
        // Page 2 starts scaled below half and its tween reaches full size within a second.
        Assert.True(page2.transform.localScale.x < 0.5f);
        s.Run("wait 1");
        Assert.Equal(1f, page2.transform.localScale.x);
        string output = s.Run("click MainMenuTutorial(Clone)/Holder/Page2/Next", "click MainMenuTutorial(Clone)/Holder/Page3/Next");
        // The last Next resumes the music and destroys the whole tutorial object.
        Assert.Contains("Main Camera plays MenuMusic", output);
        Assert.Null(Game.Resolve("MainMenuTutorial(Clone)"));
    }

    [Fact]
    public void MenuCharacterIdlesAndReactsToTaps() {
        Session s = new Session();
        // After about nine idle seconds the character fires one of the Random1 to Random9
        // triggers.
        Assert.Matches("P1W Animator trigger Random[1-9]", s.Run("wait 9.1"));
        string shown = s.Run("show P1W");
        // show reports each part's screen position after @, and the taps below reuse those
        // coordinates.
        Match head = Regex.Match(shown, "P1W_Bones19 @ (\\d+) (\\d+)");
        Match hand = Regex.Match(shown, "P1W_Cotrollers10 @ (\\d+) (\\d+)");
        string output = s.Run("tap " + head.Groups[1] + " " + head.Groups[2]);
        Assert.Contains("P1W Animator CrossFade P1W_M_Idle", output);
        Assert.Contains("P1W Animator trigger Head", output);
        Assert.Contains("P1W Animator trigger LHand", s.Run("tap " + hand.Groups[1] + " " + hand.Groups[2]));
        // A tap at 5 5 hits no part, so nothing is logged for the animator.
        Assert.DoesNotContain("Animator", s.Run("tap 5 5"));
        Match foot = Regex.Match(shown, "P1W_Cotrollers19 @ (\\d+) (\\d+)");
        Assert.Contains("P1W Animator trigger LFoot", s.Run("tap " + foot.Groups[1] + " " + foot.Groups[2]));

        // On 4:3 the character is moved for the screen; its parts are placed through its own camera.
        try {
            shown = s.Run("screen 1024 768", "load MainMenu", "wait 0.1", "show P1W");
            head = Regex.Match(shown, "P1W_Bones19 @ (\\d+) (\\d+)");
            Assert.Contains("P1W Animator trigger Head", s.Run("tap " + head.Groups[1] + " " + head.Groups[2]));
        } finally {
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    [Fact]
    public void ResetAfterProgressGivesANewGame() {
        Session s = new Session();
        // After the WorldsPack message the coin count reads 75000, which the reset must bring back
        // down.
        s.Run("send WorldsPack WorldsPack");
        DatabaseGetter.SetLevelStars(3, 1, 1);
        DatabaseGetter.UnlockLevel(2, 1);
        PlayerPrefs.SetInt("ArmoryTutorial", 1);
        Assert.Equal(75000, DatabaseGetter.GetPlayerInformation().coins);

        // Reset reloads the main menu with starting coins and gems, no stars, the second level of
        // world 1 locked again, ArmoryTutorial cleared, no packs shop and world 2 locked.
        string reset = s.Run("click SettingsButton", "wait 0.5", "click Settings/MainButtons/Buttons/Reset", "wait 0.1");
        Assert.Contains("Application.LoadLevel(MainMenu)", reset);
        Assert.Equal(25000, DatabaseGetter.GetPlayerInformation().coins);
        Assert.Equal(20, DatabaseGetter.GetPlayerInformation().gems);
        Assert.Equal(0, DatabaseGetter.GetWorldStars(1));
        DatabaseInformation.WorldsLockInfo world1 = DatabaseGetter.GetWorldAndLevelLockInformation()[0];
        Assert.False(world1.levels_lock[1].is_active);
        Assert.Equal(0, PlayerPrefs.GetInt("ArmoryTutorial"));
        Assert.False(Active("Packs"));
        Assert.Contains("Locked [Locked]", s.Run("show Worlds/World(Clone)#2"));
    }

    [Fact]
    public void ScreenSizesFitTheMenuAndTutorial() {
        Session s = new Session();
        try {
            // On 1024 by 768 the menu logs its 4:3 message and applies the 4:3 sizes checked below
            // to the root, background, shop anchor and tutorial.
            Assert.Contains("Working on Ipad", s.Run("screen 1024 768", "load MainMenu", "click TutorialButton"));
            Assert.Equal(1200, Game.Resolve("UIRoot").GetComponent<UIRoot>().minimumHeight);
            Assert.Equal(1381, Game.Resolve("MainMenuUI/Background").GetComponent<UITexture>().height);
            Assert.Equal(-0.16f, Game.Resolve("Packs/Shop").GetComponent<UIAnchor>().relativeOffset.y);
            Assert.Equal(1278, Game.Resolve("MainMenuTutorial(Clone)").GetComponent<UIRoot>().minimumHeight);
            Assert.Equal(0.12f, Game.Resolve("MainMenuTutorial(Clone)/Holder").GetComponent<UIAnchor>().relativeOffset.y);

            // 960 by 640 and 800 by 480 share one set of sizes, so both are checked against the
            // same values.
            foreach (string size in new[] { "960 640", "800 480" }) {
                s.Run("screen " + size, "load MainMenu", "click TutorialButton");
                Assert.Equal(1136, Game.Resolve("UIRoot").GetComponent<UIRoot>().maximumHeight);
                Assert.Equal(1124, Game.Resolve("LoadingBackground").GetComponent<UITexture>().width);
                Assert.Equal(2192, Game.Resolve("MainMenuTutorial(Clone)/Background").GetComponent<UISprite>().width);
                Assert.Equal(0.09f, Game.Resolve("MainMenuTutorial(Clone)/Holder").GetComponent<UIAnchor>().relativeOffset.y);
            }

            // At 1280 by 720 the default root height and an unshifted tutorial holder apply.
            s.Run("screen 1280 720", "load MainMenu", "click TutorialButton");
            Assert.Equal(320, Game.Resolve("UIRoot").GetComponent<UIRoot>().minimumHeight);
            Assert.Equal(0f, Game.Resolve("MainMenuTutorial(Clone)/Holder").GetComponent<UIAnchor>().relativeOffset.y);
        } finally {
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    [Fact]
    public void MenuHelpersDoTheirPart() {
        Session s = new Session();
        DatabaseGetter.UnlockMonument(1, 1);
        PlayerPrefs.SetInt("ShowPacks", 0);
        // Waiting 5.1 seconds gives the monument ray time to cycle and the rays time to turn.
        string output = s.Run("load MainMenu", "wait 5.1");
        Assert.Contains("Ray particles play", output);                                   // CycleMonumentRay
        Assert.NotEqual(0f, Game.Resolve("Rays").transform.localEulerAngles.z);          // RotateObject
        s.Run("send Worlds/World(Clone) StopParticleSystems");                           // ResetParticle
        Assert.False(Active("Worlds/World(Clone)/Monument1/Icon/Ray"));
        s.Run("send Worlds/World(Clone)#2/Egg/Label Show");                               // StarLabels
        Assert.True(Active("Worlds/World(Clone)#2/Egg/Label"));
        Assert.Contains("NGUI Sound plays Click", s.Run("click TutorialButton"));         // ClickSoundPlay

        output = s.Run("key Escape");                                                    // PlaySoundOnStart, TweenScaleReset
        Assert.Contains("NGUI Sound plays Popup", output);
        // The quit dialog's scale is reset on opening, so it starts small and tweens up.
        Assert.True(Game.Resolve("QuitScene").transform.localScale.x < 0.5f);
        // Settings is still hidden 0.2 seconds after the click and shown by 0.4.
        s.Run("click QuitScene/No", "click SettingsButton", "wait 0.2");                 // StartWithDelay
        Assert.False(Active("Settings"));
        s.Run("wait 0.2");
        Assert.True(Active("Settings"));
        s.Run("click Settings/MainButtons/Buttons/Credits", "wait 0.6");                 // TweenPositionReset
        // After 0.6 seconds the credits have been tweened far below their resting place.
        Assert.True(Game.Resolve("Settings/Credits").transform.localPosition.y < -1000f);

        Game.Resolve("Levels").transform.localPosition = new Vector3(-900f, 0f, 0f);      // ResetScroller: a dragged panel comes back
        s.Run("click Worlds/World(Clone)", "wait 2");
        // Precision 1 compares to one decimal place, so the scroller only has to come back close
        // to zero.
        Assert.Equal(0f, Game.Resolve("Levels").transform.localPosition.x, 1);
    }

    [Fact]
    public void EndingCreditsRiseThenMainMenuLoads() {
        Session s = new Session();
        // Ten seconds into Ending the credits have risen to about y 0.
        s.Run("load Ending", "wait 10");
        Assert.Equal("Ending", Application.loadedLevelName);
        Assert.Equal(0f, Game.Resolve("Credits").transform.localPosition.y, 1);
        // About twenty seconds in, the Ending scene loads the main menu by itself.
        Assert.Contains("Application.LoadLevel(MainMenu)", s.Run("wait 10.1"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
