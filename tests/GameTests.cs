/*
 * Drives the game through text commands given to Player.Run and checks the results through scene
 * lookups, singleton state, saved prefs and captured console text. The constructor gives each test
 * a new random persistentDataPath, redirects the console and loads the scene, so every test starts
 * from a fresh scene with its own output buffer. Engine and native calls such as sound playback,
 * URL opening, posting and activity calls show up as console lines, which Count tallies. Commands
 * cover spawning, waiting, clicking, pointer press, move and release, key presses, sending
 * messages and setting fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the engine's state is static, so the tests run one at a time.
public class GameTests
{
    /// <summary>
    /// Hierarchy path prefix for the option window's controls; GameObject.Find takes
    /// slash-separated paths, so each lookup appends the rest of the path.
    /// </summary>
    const string Root = "Canvas-option/DocumentRoot/";
    /// <summary>
    /// Holds all console text since the constructor ran, so every Count covers the whole test up to
    /// that point, not just the last command.
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // A fresh random folder per test instance, so files written there, such as screenshot.png,
        // never come from another test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Redirected before Player.Load so that output written while the scene loads is counted
        // too.
        Console.SetOut(output);
        Player.Load();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Player.Run(line);
    }

    /// <summary>
    /// Counts whole lines equal to the text after trimming, which also drops a trailing '\r'; for
    /// output "A\nA \nAB" and text "A" it returns 2, since "AB" is not an exact match.
    /// </summary>
    int Count(string text) => output.ToString().Split('\n').Count(l => l.Trim() == text);

    /// <summary>
    /// The pager moves in steps of 640, so page one sits at 0, page two at -640 and page three at
    /// -1280.
    /// </summary>
    static float PagerX() => GameObject.Find("Canvas-option/help(Clone)").transform.localPosition.x;

    [Fact]
    public void CoinsFlyToTheGoalAndPayTheirReward()
    {
        // The four-second wait lets both the coin and the lottery ticket reach the goal, pay out
        // and be destroyed.
        Run("spawn coin 0 0", "spawn kuji 100 0", "wait 4");
        Assert.Equal(1, UniqueObject<GameManager>.instance.money);
        Assert.Equal(1, UniqueObject<GameManager>.instance.lotteryTicket);
        Assert.Equal(1, Count("AudioSource.PlayOneShot MONEY"));
        Assert.Equal(1, Count("AudioSource.PlayOneShot REWARD"));
        Assert.Empty(UniqueObject<coinManager>.instance.coins);
        Assert.Null(GameObject.Find("coin(Clone)"));
        Assert.Null(GameObject.Find("kuji(Clone)"));
    }

    [Fact]
    public void ForceFinishPaysAtOnceWithoutSound()
    {
        // Forcing the finish after half a second pays at once; the later four-second wait shows
        // the coin pays no second time.
        Run("spawn coin 0 0", "wait 0.5", "send coin(Clone) ForceFinish");
        Assert.Equal(1, UniqueObject<GameManager>.instance.money);
        Assert.Null(GameObject.Find("coin(Clone)"));
        Run("wait 4");
        Assert.Equal(1, UniqueObject<GameManager>.instance.money);
        Assert.Equal(0, Count("AudioSource.PlayOneShot MONEY"));
    }

    [Fact]
    public void OptionsFlipSaveAndDriveTheSound()
    {
        Run("active Canvas-option on");
        foreach (string section in new[] { "bgm", "se", "push" })
        {
            Assert.NotNull(GameObject.Find(Root + "SECTION_" + section + "/SECTION_on"));
            Assert.Null(GameObject.Find(Root + "SECTION_" + section + "/SECTION_off"));
        }
        Assert.Null(GameObject.Find(Root + "BUTTON_restore"));
        Assert.Null(GameObject.Find(Root + "BUTTON_rule"));

        Run("click " + Root + "SECTION_bgm/SECTION_on/BUTTON_on", "click " + Root + "SECTION_bgm/SECTION_off/BUTTON_off");
        Assert.Equal(1, Count("AudioSource.Play BGM1 (loop)"));
        Run("click " + Root + "SECTION_bgm/SECTION_on/BUTTON_on");
        Assert.Equal(1, Count("AudioSource.Stop BGM1"));
        Assert.NotNull(GameObject.Find(Root + "SECTION_bgm/SECTION_off"));

        Run("click " + Root + "SECTION_se/SECTION_on/BUTTON_on", "click " + Root + "SECTION_push/SECTION_on/BUTTON_on");
        // The three sounds come from the three bgm clicks; the se click turns effects off, so it
        // and the push click add none, as the next test also shows.
        Assert.Equal(3, Count("AudioSource.PlayOneShot BUTTON_OK"));
        Run("key Escape");
        Assert.Null(GameObject.Find("Canvas-option"));
        Assert.True(PlayerPrefs.HasKey("isPushNotifySend"));
    }

    [Fact]
    public void SavedSettingsComeBackInANewScene()
    {
        Run("active Canvas-option on", "click " + Root + "SECTION_se/SECTION_on/BUTTON_on", "click " + Root + "SECTION_bgm/SECTION_on/BUTTON_on", "click " + Root + "BUTTON_close");
        // Reloads the scene inside the same test, keeping the output buffer and the data path, to
        // show the settings survive a new scene.
        Player.Load();
        Run("wait 0.1", "active Canvas-option on");
        Assert.NotNull(GameObject.Find(Root + "SECTION_se/SECTION_off"));
        Assert.NotNull(GameObject.Find(Root + "SECTION_bgm/SECTION_off"));
        Assert.NotNull(GameObject.Find(Root + "SECTION_push/SECTION_on"));
        // SoundManager took the saved SE setting: the button sound stays silent.
        Run("click " + Root + "SECTION_push/SECTION_on/BUTTON_on");
        // Zero over the whole output means the clicks before the reload were silent as well, once
        // SE was switched off first.
        Assert.Equal(0, Count("AudioSource.PlayOneShot BUTTON_OK"));
    }

    [Fact]
    public void PrivacyButtonOpensTheLocalisedUrl()
    {
        Run("active Canvas-option on", "click " + Root + "BUTTON_privacy");
        Assert.Equal(1, Count("Application.OpenURL https://example.com/privacy"));
    }

    [Fact]
    public void HelpPagerTurnsPagesAndRemovesItself()
    {
        Run("active Canvas-option on", "click " + Root + "SECTION_help/BUTTON_look", "wait 0.1");
        Assert.NotNull(GameObject.Find("Canvas-option/help(Clone)/page5"));
        // Dragging right on the first page leaves the pager at 0, yet all four gestures up to the
        // next assert each play PAGE.
        Run("press 300 500", "move 400 500", "release", "wait 2");
        Assert.Equal(0, PagerX());
        Run("press 320 500", "release", "wait 2");
        Assert.Equal(-640, PagerX());
        Run("press 400 500", "move 300 500", "release", "wait 2");
        Assert.Equal(-1280, PagerX());
        Run("press 300 500", "move 400 500", "release", "wait 2");
        Assert.Equal(-640, PagerX());
        Assert.Equal(4, Count("AudioSource.PlayOneShot PAGE"));
        // Tapping from page two steps past the last page, after which the help window removes
        // itself.
        for (int i = 0; i < 4; i++) Run("press 320 500", "release", "wait 1");
        Run("wait 3");
        Assert.Null(GameObject.Find("Canvas-option/help(Clone)"));
    }

    [Fact]
    public void TutorialOpensTheStory()
    {
        Run("spawn help", "wait 0.1", "press 400 500", "move 300 500", "release");
        Assert.Equal("STORY_TUTORIAL", UniqueObject<OdekakeManager>.instance.eventLog.Single());
        Assert.True(UniqueObject<OdekakeResultManager>.instance.isTutorial);
        Assert.Equal("はじめてのおでかけ。近くの公園まで歩いてきたよ。", GameObject.Find("StoryWindow").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("help(Clone)"));
    }

    [Fact]
    public void TutorialOutsideMainOpensNoStory()
    {
        // Loads a scene other than main, where the same tutorial swipe logs no story.
        Player.Load("title");
        Run("spawn help", "wait 0.1", "press 320 500", "release", "wait 1");
        Assert.Empty(UniqueObject<OdekakeManager>.instance.eventLog);
        Assert.Null(GameObject.Find("StoryWindow"));
    }

    [Fact]
    public void ScreenshotIsPostedWithTheLocalisedMessage()
    {
        Run("send SnsManager StartCapture", "wait 0.1");
        Assert.NotNull(GameObject.Find("CameraWindow"));
        string file = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Run("send SnsManager DoPost");
        Assert.Null(GameObject.Find("CameraWindow"));
        // The file length is read only after DoPost has run, so the screenshot must exist by then.
        Assert.Equal(1, Count("PostSNS.ShareWithImage いっしょにおでかけしよう！ https://example.com/app " + file + " (" + new FileInfo(file).Length + " bytes)"));
    }

    [Fact]
    public void MrNAsksTheActivityAndRunsTheAdAnswer()
    {
        int rewarded = 0, other = 0;
        MrN.instance.ShowRewardAD("AD1", () => rewarded++);
        Run("send MrN Present AD1");
        Assert.Equal(1, rewarded);
        MrN.instance.ShowRewardAD("AD2", () => other++);
        Run("send MrN Present AD2");
        Assert.Equal(0, other);
        Assert.Equal(1, rewarded);
        Assert.Equal(1, Count("com.unity3d.player.UnityPlayer.currentActivity.ShowRewardAD(AD2)"));

        Run("send MrN ShowYinsi", "send MrN Login", "send MrN Yes ok");
        Assert.Equal(1, Count("com.unity3d.player.UnityPlayer.currentActivity.showPrivacy()"));
        Assert.Equal(1, Count("com.unity3d.player.UnityPlayer.currentActivity.login()"));
        // Answering Yes stores the consent key in PlayerPrefs.
        Assert.True(PlayerPrefs.HasKey("yszcYes"));
    }

    [Fact]
    public void NextPlaceLabelShowsWhereTheCharacterGoes()
    {
        Run("wait 0.1");
        Assert.Equal("お出かけしてない", GameObject.Find("nextPlaceTest").GetComponent<Text>().text);
        // Sets the nextPlace field on the OdekakeManager object; the short wait lets the label
        // pick up the new value.
        Run("set OdekakeManager OdekakeManager nextPlace 1", "wait 0.1");
        Assert.Equal("商店街", GameObject.Find("nextPlaceTest").GetComponent<Text>().text);
    }

    [Fact]
    public void BackgroundFillsTheScreen()
    {
        Run("wait 0.1");
        Assert.Equal("(640.0, 1136.0, 1.0)", GameObject.Find("FillBG").transform.localScale.ToString());
        // 568 is half of the 1136 screen height shown in the background's scale.
        Assert.Equal(568, GameObject.Find("FillBG_Camera").GetComponent<Camera>().orthographicSize);
    }
}
