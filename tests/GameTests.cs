/*
 * Plays the game through the start's scenes and commands as a player would, then checks the rules
 * its menus and levels rest on. The engine stand-in is static, so tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so each test starts the game with its own prefs
/// file, named by a new Guid in the temp folder. Values saved by one test are therefore not in the
/// file the next test starts with.
/// </summary>
public class GameTests {
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    StringWriter output;

    public GameTests() {
        // Screen.height is a static field that the banner test lowers to 600. It is put back to
        // 720 here, before the game starts, so later tests see the tall screen again.
        Screen.height = 720;
        Start();
    }

    /// <summary>
    /// A new writer is swapped in before starting, so the returned text holds only what the start
    /// printed. A test may call this again to launch the game a second time with the same prefs
    /// file.
    /// </summary>
    string Start() {
        output = new StringWriter();
        Game.Start(prefsFile, output);
        return output.ToString();
    }

    /// <summary>
    /// Each command runs in turn, and only the text printed while they ran is returned, by
    /// remembering the buffer's length beforehand. For example, with 120 characters already
    /// written, Substring(120) holds just the new lines.
    /// </summary>
    string Play(params string[] commands) {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Game.Run(command);
        return output.ToString().Substring(from);
    }

    // A level with the camera's opening tween done and the tap-to-flap prompt shown.
    string PlayLevel(string level, params string[] commands) {
        return Play(new[] { "load " + level, "wait 2" }.Concat(commands).ToArray());
    }

    /// <summary>
    /// This reads the x of the first "position (" in the text, so callers cut the text to the
    /// object they want first. For example, "position (-5.35, 3.95, -1)" gives -5.35. A text with
    /// no position leaves the group empty, and float.Parse throws.
    /// </summary>
    static float X(string shown) {
        return float.Parse(Regex.Match(shown, @"position \(([-\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Waiting past the splash on the first start goes to Story and records FirstTimeIndicator in
    /// prefs. A second Start with the same prefs file then goes to Menu and skips Story.
    /// </summary>
    [Fact]
    public void SplashLoadsStoryOnTheFirstStartAndMenuLater() {
        Assert.Contains("[scene] Story", Play("wait 2.1"));
        Assert.Contains("FirstTimeIndicator", Play("prefs"));
        Start();
        string later = Play("wait 2.1");
        Assert.Contains("[scene] Menu", later);
        Assert.DoesNotContain("[scene] Story", later);
    }

    /// <summary>
    /// Three seconds in, the camera is between slides (x from 1 to 19) with the fade partly on.
    /// Menu comes after 11.5 seconds and by 12.5 seconds, and a tap half a second after loading
    /// skips straight to it.
    /// </summary>
    [Fact]
    public void StoryMovesSlideBySlideWithAFadeThenMenuAndATouchSkips() {
        string moving = Play("load Story", "wait 3", "show Main Camera", "show iTween Camera Fade");
        Assert.InRange(X(moving), 1, 19);
        Assert.Contains("opacity=0.2", moving);
        Assert.DoesNotContain("[scene] Menu", Play("wait 8.5"));
        Assert.Contains("[scene] Menu", Play("wait 1"));
        Assert.Contains("[scene] Menu", Play("load Story", "wait 0.5", "tap 10 10"));
    }

    /// <summary>
    /// With no saved progress, entering Menu sets CurrentLevel to Level1_1. Each category button
    /// plays the click and loads its scene, and Escape quits.
    /// </summary>
    [Fact]
    public void CategoryMenuSetsTheFirstLevelAndOpensEachCity() {
        Assert.Contains("CurrentLevel = Level1_1", Play("load Menu", "wait 0.1", "prefs"));
        string[][] buttons = { new[] { "VillageOfTrees", "GreenLandMenu" }, new[] { "CityOfPipes", "CityMenu" }, new[] { "HalloweenCity", "HalloweenMenu" }, new[] { "MyStory", "Story" } };
        foreach (string[] button in buttons) {
            string opened = Play("load Menu", "wait 0.1", "click " + button[0]);
            Assert.Contains("[audio] CategoriesManager: Click", opened);
            Assert.Contains("[scene] " + button[1], opened);
        }
        Assert.Contains("[quit]", Play("load Menu", "key Escape"));
    }

    /// <summary>
    /// Three rescued birds are set before Menu loads so that the rate dialog appears. OK opens the
    /// store page and records israted, and the dialog is gone then and on the next visit.
    /// </summary>
    [Fact]
    public void RateDialogShowsItsTextsAndOkOpensTheStore() {
        PlayerPrefs.SetInt("RescuedBirds", 3);
        string shown = Play("load Menu", "wait 0.1", "show DialogText", "show OK", "show Cancel");
        Assert.Contains("text=Blind Bird needs your rate!", shown);
        Assert.Contains("text=Go There", shown);
        Assert.Contains("text=Thanks, Later", shown);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.blindbird", Play("click OK"));
        Assert.Contains("israted = 1", Play("prefs"));
        Assert.Contains("no object named RateDialog(Clone)", Play("show RateDialog(Clone)"));
        Assert.Contains("no object named RateDialog(Clone)", Play("load Menu", "wait 0.1", "show RateDialog(Clone)"));
    }

    /// <summary>
    /// Cancel writes lastaskedforrate. The dialog stays away on the next visit, comes back once
    /// that time is three days old, and does not show with only two birds.
    /// </summary>
    [Fact]
    public void RateDialogWaitsMoreThanADayAfterCancelAndNeedsThreeBirds() {
        PlayerPrefs.SetInt("RescuedBirds", 3);
        Play("load Menu", "wait 0.1", "click Cancel");
        Assert.Contains("lastaskedforrate", Play("prefs"));
        Assert.Contains("no object named RateDialog(Clone)", Play("show RateDialog(Clone)", "load Menu", "wait 0.1", "show RateDialog(Clone)"));
        // The value is the time from the Unix epoch to three days ago, written in TimeSpan's
        // default text form.
        TimeSpan threeDaysAgo = DateTime.Now.AddDays(-3).Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        PlayerPrefs.SetString("lastaskedforrate", threeDaysAgo.ToString());
        Assert.Contains("RateDialog(Clone): active", Play("load Menu", "wait 0.1", "show RateDialog(Clone)"));
        // Clearing the time removes the recent-cancel reason, so the missing dialog after this is
        // down to the count of two birds alone.
        PlayerPrefs.SetString("lastaskedforrate", "");
        PlayerPrefs.SetInt("RescuedBirds", 2);
        Assert.Contains("no object named RateDialog(Clone)", Play("load Menu", "wait 0.1", "show RateDialog(Clone)"));
    }

    /// <summary>
    /// A passed level shows Passed, CurrentLevel is clickable and shows Current, and the level
    /// after it is locked. Back and Escape in a city menu both return to Menu.
    /// </summary>
    [Fact]
    public void LevelSelectMarksPassedCurrentAndLockedLevels() {
        PlayerPrefs.SetInt("Level1_1", 1);
        PlayerPrefs.SetString("CurrentLevel", "Level1_2");
        string shown = Play("load GreenLandMenu", "wait 0.1", "show Level1_1", "show Level1_2", "show Level1_3");
        Assert.Contains("sprite=Passed", shown);
        // "." does not match a newline, so each \n steps to the next printed line. The object's
        // line must be followed by its interactable line and then its sprite line.
        Assert.Matches("Level1_2:.*\n.*interactable=True.*\n.*sprite=Current", shown);
        Assert.Matches("Level1_3:.*\n.*interactable=False.*\n.*sprite=Locked", shown);
        Assert.Contains("Level1_3 is not interactable", Play("click Level1_3"));
        string loaded = Play("click Level1_2");
        Assert.Contains("[audio] LevelsManager: Click", loaded);
        Assert.Contains("[scene] Level1_2", loaded);
        Assert.Contains("[scene] Menu", Play("load CityMenu", "wait 0.1", "click Back"));
        Assert.Contains("[scene] Menu", Play("load CityMenu", "wait 0.1", "key Escape"));
    }

    /// <summary>
    /// The order 2, 2, 1, 1, 2, 1 leaves Level3_12 locked, while 2, 2, 1, 2, 1, 1 makes it
    /// clickable and current.
    /// </summary>
    [Fact]
    public void UnlockCodeOpensEveryLevelOnlyInItsOrder() {
        Play("load HalloweenMenu", "wait 0.1");
        Play("click Unlock2", "click Unlock2", "click Unlock1", "click Unlock1", "click Unlock2", "click Unlock1");
        Assert.Contains("interactable=False", Play("show Level3_12"));
        Play("load HalloweenMenu", "wait 0.1");
        Play("click Unlock2", "click Unlock2", "click Unlock1", "click Unlock2", "click Unlock1", "click Unlock1");
        Assert.Matches("interactable=True.*\n.*sprite=Current", Play("show Level3_12"));
    }

    /// <summary>
    /// Level1_1 puts the bird and the gear rope at fixed points and widens the background to 1.34
    /// for the 1280 by 720 screen. It also shows the level GUI and requests an interstitial.
    /// </summary>
    [Fact]
    public void LevelStartSpawnsAndWidensForTheScreen() {
        string started = Play("load Level1_1", "wait 0.1", "show BlindBird(Clone)", "show GearRope(Clone)", "show Background", "show LevelGUI(Clone)");
        Assert.Contains("position (-5.35, 3.95, -1)", started);
        Assert.Contains("position (-8.09, -2.39, -0.15)", started);
        Assert.Contains("scale (1.34, 1, 1)", started);
        Assert.Contains("LevelGUI(Clone): active", started);
        Assert.Contains("[ads] interstitial requested", started);
    }

    /// <summary>
    /// The camera starts over the cage at x 40 and is back at 0 two seconds later. Once the bird
    /// flies, the camera keeps 5.35 ahead of it, which is the bird's start gap from a camera at 0
    /// (bird at -5.35).
    /// </summary>
    [Fact]
    public void CameraShowsTheCageThenReturnsAndFollowsTheBird() {
        Assert.Contains("position (40, 0, -10)", Play("load Level1_1", "wait 0.1", "show Main Camera"));
        Assert.Contains("position (0, 0, -10)", Play("wait 2", "show Main Camera"));
        Assert.Contains("TapToFlap(Clone): active", Play("show TapToFlap(Clone)"));
        Play("tap 600 300", "wait 1");
        Assert.Equal(X(Play("show BlindBird(Clone)")) + 5.35f, X(Play("show Main Camera")), 0.05f);
    }

    /// <summary>
    /// Before the first tap the bird is kinematic. A tap frees it, gives it an x velocity of 5,
    /// hides the prompt and sets DoFly. A second later it is falling, which shows as DoIdle and a
    /// negative angle.
    /// </summary>
    [Fact]
    public void TapFreesTheBirdAndFlapsThenItTiltsDownFalling() {
        Assert.Contains("isKinematic=True", PlayLevel("Level1_1", "show BlindBird(Clone)"));
        string flapped = Play("tap 600 300", "wait 0.05", "show BlindBird(Clone)", "show TapToFlap(Clone)", "show BirdSprite");
        Assert.Contains("[audio] BlindBird(Clone): Flap", flapped);
        Assert.Contains("velocity=(5, ", flapped);
        Assert.Contains("isKinematic=False", flapped);
        Assert.Contains("TapToFlap(Clone): inactive", flapped);
        Assert.Contains("triggers=[DoFly]", flapped);
        string falling = Play("wait 1", "show BlindBird(Clone)", "show BirdSprite");
        Assert.Contains("triggers=[DoIdle]", falling);
        Assert.Matches("angle -[1-9]", falling);
    }

    /// <summary>
    /// Pausing freezes the bird and disables its controller but keeps jumpForce at (250, 250). It
    /// also disables the pause button and enables Resume. Taps do nothing until Resume brings the
    /// prompt back, and after that a tap flaps again.
    /// </summary>
    [Fact]
    public void PauseFreezesTheBirdAndResumeBringsBackTapToFlap() {
        PlayLevel("Level1_1", "tap 600 300");
        string paused = Play("click PauseGameButton", "wait 0.1", "show BlindBird(Clone)", "show PauseGameButton", "show PausedBackground", "show ResumeButton");
        Assert.Contains("isKinematic=True", paused);
        Assert.Contains("BlindBirdController: jumpForce=(250, 250)", paused);
        Assert.Matches("BlindBirdController:.*enabled=False", paused);
        Assert.Matches("PauseGameButton:.*\n.*interactable=False", paused);
        Assert.Contains("PausedBackground: active", paused);
        Assert.Matches("ResumeButton:.*\n.*interactable=True", paused);
        Assert.DoesNotContain("Flap", Play("tap 600 300"));
        string resumed = Play("click ResumeButton", "wait 0.1", "show TapToFlap(Clone)", "show PauseGameButton", "show LevelMenu(Clone)");
        Assert.Contains("TapToFlap(Clone): active", resumed);
        Assert.Matches("PauseGameButton:.*\n.*interactable=True", resumed);
        Assert.Contains("no object named LevelMenu(Clone)", resumed);
        Assert.Contains("[audio] BlindBird(Clone): Flap", Play("tap 600 300", "wait 0.05"));
    }

    /// <summary>
    /// A pipe hit plays PipeShock, removes the GUI and sets DoDie. The failed menu is absent 1.4
    /// seconds later and present 1.6 seconds later.
    /// </summary>
    [Fact]
    public void CrashRemovesTheGuiAndShowsTheFailedMenu() {
        string crashed = PlayLevel("Level1_1", "tap 600 300", "hit Pipe", "show LevelGUI(Clone)", "show BirdSprite");
        Assert.Contains("[audio] BlindBird(Clone): PipeShock", crashed);
        Assert.Contains("no object named LevelGUI(Clone)", crashed);
        Assert.Contains("triggers=[DoDie]", crashed);
        Assert.Contains("no object named FailedBackground", Play("wait 1.4", "show FailedBackground"));
        Assert.Contains("FailedBackground: active", Play("wait 0.2", "show FailedBackground"));
        string bounces = Play("hit Bricks", "hit Bricks");
        // Across the two further brick hits, the printed text holds exactly one match of "Die".
        Assert.Single(Regex.Matches(bounces, "Die"));
    }

    /// <summary>
    /// Topfloor makes no sound, and Bricks gives GroundShock. This failure plus a replayed failure
    /// on a pipe together show exactly one interstitial.
    /// </summary>
    [Fact]
    public void CrashSoundsIgnoreTopfloorAndTellGroundFromPipesAndEverySecondFailureShowsAnAd() {
        Assert.DoesNotContain("[audio]", PlayLevel("Level1_1", "hit Topfloor"));
        Assert.Contains("[audio] BlindBird(Clone): GroundShock", Play("hit Bricks"));
        string failures = Play("wait 2") + PlayLevel("Level1_1", "hit Pipe", "wait 2");
        Assert.Single(Regex.Matches(failures, @"\[ads\] interstitial shown"));
    }

    /// <summary>
    /// Passing Gate1 plays the gear sound, starts a rotate tween on the gear, opens the cage one
    /// step, removes the gate and sets the rope scrolling.
    /// </summary>
    [Fact]
    public void GateTurnsTheGearsScrollsTheRopeAndOpensTheCageAStep() {
        string passed = PlayLevel("Level1_1", "hit Gate1", "show Gear_Disk", "show Cage", "show Gate1", "show Rope");
        Assert.Contains("[audio] Rope: Gear", passed);
        Assert.Contains("iTween: type=rotate", passed);
        Assert.Contains("triggers=[Open_Step]", passed);
        Assert.Contains("no object named Gate1", passed);
        Assert.Contains("DoScroll=True", passed);
    }

    /// <summary>
    /// Passing all three gates marks Level1_1 passed, counts one rescue, moves CurrentLevel on and
    /// starts the celebration. After 2.5 seconds the completed menu is up, the bird stands at x 38
    /// and the jailed bird is past x 40.
    /// </summary>
    [Fact]
    public void LastGateCompletesTheLevelOnceAndFreesTheJailedBird() {
        PlayerPrefs.SetString("CurrentLevel", "Level1_1");
        string done = PlayLevel("Level1_1", "hit Gate1", "hit Gate2", "hit Gate3", "prefs", "show LevelGUI(Clone)", "show Animal", "show JailedBird", "show Cage");
        Assert.Contains("Level1_1 = 1", done);
        Assert.Contains("RescuedBirds = 1", done);
        Assert.Contains("CurrentLevel = Level1_2", done);
        Assert.Contains("no object named LevelGUI(Clone)", done);
        Assert.Contains("triggers=[Be_Funny]", done);
        Assert.Contains("triggers=[Fly]", done);
        Assert.Contains("Open_LastStep]", done);
        Assert.Contains("[audio] Cage: Celebrate", done);
        string after = Play("wait 2.5", "show CompletedBackground", "show BlindBird(Clone)", "show JailedBird");
        Assert.Contains("[audio] Cage: Cheers", after);
        Assert.Contains("[audio] Fireworks(Clone): Firework", after);
        Assert.Contains("CompletedBackground: active", after);
        Assert.Contains("position (38, ", after);
        Assert.True(X(after.Substring(after.IndexOf("JailedBird:"))) > 40);
        // Finishing the same level again leaves RescuedBirds at 1, so a level's bird is counted
        // only once.
        PlayLevel("Level1_1", "hit Gate1", "hit Gate2", "hit Gate3");
        Assert.Contains("RescuedBirds = 1", Play("prefs"));
    }

    /// <summary>
    /// Finishing a city's twelfth level moves CurrentLevel to the first level of the next city.
    /// Level3_12 instead turns on the final dialog, which is inactive until its gates are passed.
    /// </summary>
    [Fact]
    public void TwelfthLevelOpensTheNextCityAndHalloweenShowsTheFinalDialog() {
        PlayLevel("Level1_12", "hit Gate1", "hit Gate2", "hit Gate3");
        Assert.Contains("CurrentLevel = Level2_1", Play("prefs"));
        PlayLevel("Level2_12", "hit Gate1", "hit Gate2", "hit Gate3");
        Assert.Contains("CurrentLevel = Level3_1", Play("prefs"));
        Assert.Contains("FinalDialog: inactive", PlayLevel("Level3_12", "show FinalDialog"));
        Assert.Contains("FinalDialog: active", Play("hit Gate1", "hit Gate2", "hit Gate3", "show FinalDialog"));
    }

    /// <summary>
    /// With CurrentLevel at Level1_3 and two birds rescued, Next works from levels 1 and 2 but is
    /// disabled in level 3. Menu, Home and Escape go to the level's city menu, and Replay reloads
    /// the level.
    /// </summary>
    [Fact]
    public void LevelMenuButtonsLoadNextMenuAndReplay() {
        PlayerPrefs.SetInt("RescuedBirds", 2);
        PlayerPrefs.SetString("CurrentLevel", "Level1_3");
        PlayerPrefs.SetInt("Level1_2", 1);
        string menu = PlayLevel("Level1_1", "click PauseGameButton", "wait 0.1", "show RescuedText", "show NextButton");
        Assert.Contains("text=You rescued 2 birds", menu);
        Assert.Matches("NextButton:.*\n.*interactable=True", menu);
        Assert.Contains("[scene] Level1_2", Play("click NextButton"));
        Assert.Contains("[scene] Level1_3", PlayLevel("Level1_2", "click PauseGameButton", "wait 0.1", "click NextButton"));
        Assert.Matches("NextButton:.*\n.*interactable=False", PlayLevel("Level1_3", "click PauseGameButton", "wait 0.1", "show NextButton"));
        Assert.Contains("[scene] GreenLandMenu", PlayLevel("Level1_3", "click PauseGameButton", "wait 0.1", "click MenuButton"));
        Assert.Contains("[scene] Level1_3", PlayLevel("Level1_3", "click PauseGameButton", "wait 0.1", "click ReplayButton"));
        Assert.Contains("[scene] CityMenu", PlayLevel("Level2_1", "key Escape"));
        Assert.Contains("[scene] HalloweenMenu", PlayLevel("Level3_1", "click HomeButton"));
    }

    /// <summary>
    /// While flying, the rope follows the bird, then it stops near x -0.25 once past the mark. It
    /// follows again when the mark is moved ahead, and a gate scrolls its texture only briefly.
    /// </summary>
    [Fact]
    public void RopeAndGearFollowTheBirdUntilTheMarkAndAgainWhenBehind() {
        string following = PlayLevel("Level1_1", "tap 600 300", "wait 0.5", "show Rope", "show BlindBird(Clone)");
        Assert.Matches("FollowObject: enabled=True", following);
        // The bird's x is the rope's x plus 1.74, for example a rope at 1.26 with the bird at 3.
        Assert.Equal(X(following) + 1.74f, X(following.Substring(following.IndexOf("BlindBird(Clone): active"))), 0.05f);
        string stopped = Play("wait 1", "show Rope", "show Gear_Disk");
        Assert.DoesNotContain("FollowObject: enabled=True", stopped);
        Assert.Equal(-0.25f, X(stopped), 0.1f);
        // Moving RopeMark ahead makes both the rope and the gear disk follow again.
        GameObject.Find("RopeMark").transform.position = new Vector3(5, -2, 0);
        Assert.Equal(2, Regex.Matches(Play("wait 0.1", "show Rope", "show Gear_Disk"), "FollowObject: enabled=True").Count);
        Assert.Contains("offset (0.", Play("hit Gate1", "show Rope"));
        Assert.Contains("DoScroll=False", Play("wait 0.3", "show Rope"));
    }

    /// <summary>
    /// Level1_1 hangs a kinematic Stone at (16, 4) from three chain links joined up to ChainStart.
    /// Hitting ChainTrigger lets the stone fall and removes the trigger.
    /// </summary>
    [Fact]
    public void ChainHangsItsObjectUntilTheBirdPasses() {
        string chain = PlayLevel("Level1_1", "show Stone(Clone)", "show ChainLink(Clone)");
        Assert.Contains("Stone(Clone): active, position (16, 4, 0)", chain);
        Assert.Contains("isKinematic=True", chain);
        Assert.Contains("HingeJoint2D: connectedBody=ChainLink(Clone)", chain);
        Assert.Contains("HingeJoint2D: connectedBody=ChainStart", chain);
        Assert.Equal(3, Engine.Objects.Count(g => g.name == "ChainLink(Clone)"));
        string dropped = Play("hit ChainTrigger", "wait 0.5", "show Stone(Clone)", "show ChainTrigger");
        Assert.Contains("isKinematic=False", dropped);
        Assert.DoesNotContain("position (16, 4, 0)", dropped);
        Assert.Contains("no object named ChainTrigger", dropped);
    }

    [Fact]
    public void DoorOpensForTheBird() {
        Assert.Contains("no object named Door", PlayLevel("Level1_1", "hit Door", "show Door"));
    }

    /// <summary>
    /// Each mover's printed state must differ after 0.3 seconds.
    /// </summary>
    [Fact]
    public void MoversWaveSwingAndScroll() {
        PlayLevel("Level1_1");
        foreach (string mover in new[] { "Hedgehog", "Platform", "Background" }) {
            Assert.NotEqual(Play("show " + mover), Play("wait 0.3", "show " + mover));
        }
    }

    /// <summary>
    /// One bird prints "bird " with a trailing space, which the assertion keeps so that it cannot
    /// match "birds".
    /// </summary>
    [Fact]
    public void RescuedLabelCountsBirdsWithAPlural() {
        PlayerPrefs.SetInt("RescuedBirds", 1);
        Assert.Contains("text=Rescued 1 bird ", Play("load Menu", "wait 0.1", "show RescuedBirds"));
        PlayerPrefs.SetInt("RescuedBirds", 2);
        Assert.Contains("text=Rescued 2 birds", Play("load Menu", "wait 0.1", "show RescuedBirds"));
    }

    /// <summary>
    /// A tap on the pause button's corner shows the hover texture, plays the click and pauses. A
    /// tap elsewhere restores the normal texture, while a disabled button keeps its disabled
    /// texture and plays no sound.
    /// </summary>
    [Fact]
    public void TouchPauseButtonHoversAndPausesOnRelease() {
        string pressed = PlayLevel("Level1_1", "tap 50 670", "wait 0.1", "show TouchPauseButton", "show PausedBackground");
        Assert.Contains("texture=PauseHover", pressed);
        Assert.Contains("[audio] TouchPauseButton: Click", pressed);
        Assert.Contains("PausedBackground: active", pressed);
        Assert.Contains("texture=PauseNormal", Play("tap 600 300", "show TouchPauseButton"));
        // The button is disabled by setting ButtonData on the scene object directly, between
        // commands.
        GameObject.Find("TouchPauseButton").GetComponent<ButtonData>().isDisabled = true;
        string disabled = Play("tap 50 670", "show TouchPauseButton");
        Assert.Contains("texture=PauseDisabled", disabled);
        Assert.DoesNotContain("[audio]", disabled);
        Assert.Contains("texture=PauseDisabled", Play("tap 600 300", "show TouchPauseButton"));
    }

    /// <summary>
    /// A swipe that starts on the item and leaves it puts the item back to normal. A tap on the
    /// item plays the click and loads Menu, and Escape quits.
    /// </summary>
    [Fact]
    public void TouchMenuHoversLeavesAndLoads() {
        Assert.Contains("texture=MenuNormal", Play("load TouchMenu", "swipe 400 350 -300", "show MenuItem"));
        string loaded = Play("tap 400 350");
        Assert.Contains("[audio] MainMenuManager: Click", loaded);
        Assert.Contains("[scene] Menu", loaded);
        Assert.Contains("[quit]", Play("load TouchMenu", "key Escape"));
    }

    /// <summary>
    /// Item2 starts at its inset. A 30-pixel leftward swipe moves focus to item 3 and the row past
    /// x -5, a tap left of centre goes back to item 2, and a tap at the centre loads the focused
    /// item's scene.
    /// </summary>
    [Fact]
    public void SwipeMenuSlidesFocusesAndLoadsTheFocusedItem() {
        Assert.Contains("pixelInset=(x:-110, y:-130", Play("load SwipeMenu", "wait 0.1", "show Item2"));
        string swiped = Play("swipe 640 330 -30", "wait 0.1", "show SwipeGUIMenu", "show MenuSwipe", "show Item3");
        Assert.Contains("CurrentFocusedMenuItem=3", swiped);
        Assert.True(X(swiped.Substring(swiped.IndexOf("MenuSwipe:"))) < -5);
        Assert.Contains("pixelInset=(x:-110, y:-130", swiped);
        Assert.Contains("CurrentFocusedMenuItem=2", Play("tap 400 300", "show SwipeGUIMenu"));
        Assert.Contains("[scene] HalloweenMenu", Play("tap 640 300", "wait 0.2"));
    }

    /// <summary>
    /// The bird's controller is replaced by BirdController, with its sounds and prompt flag set by
    /// hand. A tap then flaps, a pipe crashes, the failed menu is up within 1.6 seconds, and a
    /// later tap reloads the level.
    /// </summary>
    [Fact]
    public void TappedBirdFlapsCrashesShowsTheFailedMenuAndRestarts() {
        PlayLevel("Level1_1");
        GameObject bird = GameObject.FindGameObjectWithTag("Bird");
        // Destroy only queues the old controller rather than removing it at once.
        UnityEngine.Object.Destroy(bird.GetComponent<BlindBirdController>());
        BirdController controller = bird.AddComponent<BirdController>();
        controller.FlapSound = new AudioClip("Flap");
        controller.PipeShockSound = new AudioClip("PipeShock");
        controller.isTapToFlapShown = true;
        string flapped = Play("wait 0.1", "tap 600 300", "wait 0.05", "show BirdSprite", "show BlindBird(Clone)");
        Assert.Contains("[audio] BlindBird(Clone): Flap", flapped);
        Assert.Contains("Fly", flapped);
        Assert.Contains("iTween: type=rotate", flapped);
        Assert.Contains("[audio] BlindBird(Clone): PipeShock", Play("hit Pipe"));
        Assert.Contains("FailedBackground: active", Play("wait 1.6", "show FailedBackground"));
        Assert.Contains("[scene] Level1_1", Play("wait 0.6", "tap 600 300", "wait 0.1"));
    }

    /// <summary>
    /// At 720 pixels high the banner shows in a level and hides in a menu. At 600 it does not show.
    /// </summary>
    [Fact]
    public void BannerShowsInLevelsOnTallScreensAndHidesInMenus() {
        Assert.Contains("[ads] banner shown", Play("load Level1_1", "wait 0.1"));
        Assert.Contains("[ads] banner hidden", Play("load GreenLandMenu", "wait 0.1"));
        Screen.height = 600;
        Assert.DoesNotContain("[ads] banner shown", Play("load Level1_1", "wait 0.1"));
    }
}
