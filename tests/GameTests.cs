/*
 * Drives the game through the host's text commands and checks what a player would see: texts, star
 * image brightness, active panels, saved player data and the lines printed to the console. Boot
 * resets the engine and the two static instances, sets LANG and starts the host. Run then feeds
 * commands in order. Find and the helpers built on it read the active objects, while Saved reads
 * the save file anew. Said returns everything printed since the constructor redirected the
 * console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the game as the example does, on a fresh data folder, and plays it with the host's
// commands. The engine's state is static, so the tests of this one class run one at a time.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this holds only the current test's output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // With XDG_DATA_HOME unset, the data folder is derived from HOME, so the temporary
        // directory on the next line decides where saves go.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
    }

    /// <summary>
    /// Booting a second time within one test acts like restarting the app: engine objects and
    /// instances are cleared, but the save files under the unchanged HOME remain.
    /// </summary>
    static void Boot(string lang = "en_US.UTF-8")
    {
        Engine.Reset();
        GameControl.instance = null;
        Admob.instance = null;
        Environment.SetEnvironmentVariable("LANG", lang);
        Host.Boot();
    }

    /// <summary>
    /// Commands take the forms seen below: "click Name [n]", "press x y", "drag x y", "release" and
    /// "wait seconds".
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
    }

    // A pull straight down from the start area scores; a pull to the right passes under the hoop.
    static void Score() { Run("press 568 120", "drag 568 18", "release", "wait 2"); }
    /// <summary>
    /// Both shot helpers end with a two-second wait, and the tests read Score and Balls right
    /// after, so the shot has been resolved by then.
    /// </summary>
    static void Miss() { Run("press 568 120", "drag 760 126", "release", "wait 2"); }

    /// <summary>
    /// Level 1 starts with three balls, so three scores use them all and give three stars and a
    /// best score of 3.
    /// </summary>
    static void WinLevel1()
    {
        Run("click BtnLevel(Clone)");
        Score();
        Score();
        Score();
    }

    /// <summary>
    /// n counts from 1 over active matches in Engine.objects order, so Find("BtnLevel(Clone)", 2)
    /// is the second shown level button. With too few matches it returns null, which the
    /// Assert.Null checks use for a hidden panel.
    /// </summary>
    static GameObject Find(string name, int n = 1)
    {
        return Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ElementAtOrDefault(n - 1);
    }

    /// <summary>
    /// Throws if Find returns null, so call it only for objects that are expected to be shown.
    /// </summary>
    static string TextOf(string name, int n = 1) { return Find(name, n).GetComponentInChildren<Text>().text; }
    /// <summary>
    /// The red channel serves as brightness: an earned star reads 1, while an unearned one reads
    /// 0.5 in the level menu and 0.25 on a result panel.
    /// </summary>
    static float Brightness(string name, int n = 1) { return Find(name, n).GetComponent<Image>().color.r; }
    static float[] Stars() { return new[] { Brightness("star1"), Brightness("star2"), Brightness("star3") }; }
    /// <summary>
    /// Loads the file each time, so it checks what was written to disk rather than the running
    /// game's data.
    /// </summary>
    static Level Saved(int index) { return SaveLoad<PlayerData>.Load(GameControl.defaultSaveSlot).levels[index]; }
    string Said() { return output.ToString(); }

    [Fact]
    public void FirstStartMakesTenLevelsWithTheFirstOpenAndTheMachinesLanguage()
    {
        Boot("de_DE.UTF-8");
        // The same file name is overwritten with an empty file below, and the next boot with
        // Russian treats that empty file like a first start.
        PlayerData saved = SaveLoad<PlayerData>.Load("playerData59.dat");
        Assert.Equal(10, saved.levels.Count);
        // The projection yields exactly one element, true, only if level 1 is the single opened
        // level.
        Assert.Equal(new[] { true }, saved.levels.Where(l => l.isOpened).Select(l => l.levelNum == 1));
        Assert.Equal("German", saved.lang);
        Assert.Equal("Level wählen", TextOf("Title"));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerData59.dat"), "");
        Boot("ru_RU.UTF-8");
        Assert.Equal("Russian", SaveLoad<PlayerData>.Load("playerData59.dat").lang);
    }

    [Fact]
    public void AnUnlistedLanguageFallsBackToEnglishAndAnUnknownKeyShowsItself()
    {
        Boot("fr_FR.UTF-8");
        Assert.Equal("English", GameControl.instance.playerData.lang);
        Assert.Equal("Choose a level", TextOf("Title"));
        Assert.Equal("NO_SUCH_KEY", GameControl.instance.trans.GetText("NO_SUCH_KEY"));
    }

    [Fact]
    public void LaterStartReadsBackProgressAndLanguage()
    {
        Boot("ru_RU.UTF-8");
        WinLevel1();
        // The language comes from the save and not from LANG: this boot uses English, yet the
        // title is still Russian.
        Boot();
        Assert.Equal("Выберите уровень", TextOf("Title"));
        Assert.Equal("2", TextOf("BtnLevel(Clone)", 2));
        Assert.Equal(new[] { 1f, 1f, 1f, 0.5f }, Stars().Append(Brightness("star1", 2)));
    }

    [Fact]
    public void LanguageButtonsChangeTheTextsThatFollow()
    {
        Boot();
        Run("click Russian", "click BtnLevel(Clone)");
        Assert.Equal("Уровень 1", TextOf("LevelInfoPanel"));
        Assert.Equal("Пауза", TextOf("Pause"));
    }

    [Fact]
    public void LevelMenuShowsLocksAndFinishAndOpensOnlyOpenLevels()
    {
        Boot();
        Assert.Equal("1", TextOf("BtnLevel(Clone)"));
        Assert.False(Find("BtnLevel(Clone)", 2).GetComponent<Button>().interactable);
        Assert.Equal(8, Engine.objects.Count(o => o.name == "lock" && o.activeInHierarchy));
        Assert.NotNull(Find("finish"));
        // The trailing number picks the nth matching button, so this clicks the locked second
        // level, which loads no scene.
        Run("click BtnLevel(Clone) 2");
        Assert.DoesNotContain("location1", Said());
        Run("click BtnLevel(Clone) 1");
        Assert.Contains("scene location1 loaded", Said());
    }

    [Fact]
    public void DraggingPlacesTheAimDotsAndTheEdgeEndsTheAim()
    {
        Boot();
        Run("click BtnLevel(Clone)", "press 568 120", "drag 568 18");
        GameObject[] dots = Engine.objects.Where(o => o.name == "dot(Clone)").ToArray();
        Assert.All(dots, d => Assert.True(d.renderer.enabled));
        Vector3 ball = Find("Ball").transform.position, first = dots[0].transform.position, last = dots[dots.Length - 1].transform.position;
        // The dots lie left of the ball and rise above it, from the first dot to the last.
        Assert.True(first.x < last.x && last.x < ball.x && last.y > ball.y);
        // A drag far to the right plays the edge animation and hides every dot.
        Run("drag 795 100");
        Assert.Contains("animation Cursor OverEdge", Said());
        Assert.All(dots, d => Assert.False(d.renderer.enabled));
    }

    [Fact]
    public void ShotsScoreThroughTheHoopAndFallingUsesABall()
    {
        Boot();
        Run("click BtnLevel(Clone)");
        Score();
        Assert.Equal(new[] { "1 / 1", "2" }, new[] { TextOf("Score"), TextOf("Balls") });
        // Each shot costs a ball: 3 becomes 2 after the score, and the miss takes it to 1 without
        // changing the score.
        Assert.Contains("sound swing\nsound net\nanimation Net Scored", Said());
        Miss();
        Assert.Equal(new[] { "1 / 1", "1" }, new[] { TextOf("Score"), TextOf("Balls") });
        Assert.Contains("sound ring", Said());
        Run("press 568 120", "drag 742 30", "release", "wait 2");
        Assert.Contains("sound deck", Said());
    }

    [Fact]
    public void TheCountdownRunsDownAndLosesAtZero()
    {
        Boot();
        Run("click BtnLevel(Clone)", "wait 15");
        // The slider starts at 100 and falls about 50 in 15 seconds, so 30.1 seconds in total
        // crosses zero.
        Assert.InRange(Find("Time").GetComponent<Slider>().value, 49, 51);
        Assert.Null(Find("LosePanel"));
        Run("wait 15.1");
        Assert.NotNull(Find("LosePanel"));
    }

    [Fact]
    public void OutOfBallsWithEnoughScoreWinsAndSaves()
    {
        Boot();
        WinLevel1();
        Assert.NotNull(Find("WinPanel"));
        Assert.Equal(new[] { 1f, 1f, 1f }, Stars());
        Assert.Contains("sound winExcellent", Said());
        Assert.Equal(new[] { 3, 3 }, new[] { Saved(0).stars, Saved(0).bestScore });
        Assert.True(Saved(0).isComleted && Saved(1).isOpened && !Saved(2).isOpened);
    }

    [Fact]
    public void AWeakerReplayShowsFewerStarsButLowersNothing()
    {
        Boot();
        WinLevel1();
        Run("click Restart 1");
        Score();
        Miss();
        Miss();
        Assert.Equal(new[] { 1f, 0.25f, 0.25f }, Stars());
        // The trailing newline tells this sound apart from winExcellent.
        Assert.Contains("sound win\n", Said());
        Assert.Equal(new[] { 3, 3 }, new[] { Saved(0).stars, Saved(0).bestScore });
    }

    [Fact]
    public void LevelTwoLosesEarlyWhenBallsCannotReachAndLosesAStarWhenSlow()
    {
        Boot();
        WinLevel1();
        Run("click Next");
        Assert.Equal("Level 2", TextOf("LevelInfoPanel"));
        Miss();
        Miss();
        Miss();
        Assert.NotNull(Find("LosePanel"));
        // The level is lost after three misses with two balls still left.
        Assert.Equal("2", TextOf("Balls"));
        Run("click Restart 1");
        Score();
        Score();
        Score();
        Score();
        // The 29-second wait comes before the last score, which costs the third star, and the save
        // records 2.
        Run("wait 29");
        Score();
        Assert.Equal(new[] { 1f, 1f, 0.25f }, Stars());
        Assert.Equal(2, Saved(1).stars);
    }

    [Fact]
    public void LevelButtonsPauseRestartExitAndGoNext()
    {
        Boot();
        Run("click BtnLevel(Clone)", "click Pause", "wait 5");
        Assert.NotNull(Find("PausePanel"));
        // While paused, the slider stays between 99 and 100 for 5 seconds. After unpausing, 3
        // seconds take it down by about 10.
        Assert.InRange(Find("Time").GetComponent<Slider>().value, 99, 100);
        Run("click Pause", "wait 3");
        Assert.Null(Find("PausePanel"));
        Assert.InRange(Find("Time").GetComponent<Slider>().value, 89, 90);
        Score();
        Run("click Pause", "click Restart");
        Assert.Equal(new[] { "0 / 1", "3" }, new[] { TextOf("Score"), TextOf("Balls") });
        Run("click Pause", "click Exit");
        // Searching only after the first "location1" shows that the start scene was loaded again
        // after the level.
        Assert.Contains("scene start loaded", Said().Substring(Said().IndexOf("location1")));
        WinLevel1();
        Run("click Next");
        Assert.Equal("Level 2", TextOf("LevelInfoPanel"));
    }

    [Fact]
    public void AfterTheLastLevelTheFinalSceneReturnsToTheMenuIn23Seconds()
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        PlayerData data = InitLevels.Init(new PlayerData());
        data.levels.ForEach(l => l.isOpened = true);
        // The data is saved with every level open before the boot, so the menu lets level 10 be
        // clicked.
        SaveLoad<PlayerData>.Save(GameControl.defaultSaveSlot, data);
        Boot();
        Run("click BtnLevel(Clone) 10");
        for (int i = 0; i < 15; i++) Score();
        Run("click Next");
        Assert.Equal("Thank you for playing!", TextOf("Thanks"));
        // These two waits straddle 23 seconds: the thanks screen is still shown at 22.9 and the
        // level grid appears by 23.1.
        Run("wait 22.9");
        Assert.NotNull(Find("Thanks"));
        Run("wait 0.2");
        Assert.NotNull(Find("LevelGrid"));
    }

    [Fact]
    public void BannerFollowsMenuAndPanelsAndTheInterstitialWaits90Seconds()
    {
        Boot();
        GoogleMobileAds.Api.BannerView banner = Admob.instance.bannerView;
        Assert.True(banner.IsShown);
        Run("click BtnLevel(Clone)");
        Assert.False(banner.IsShown);
        Run("click Pause");
        Assert.True(banner.IsShown);
        Run("click Pause");
        Assert.False(banner.IsShown);
        Run("click Pause", "click Restart");
        Assert.False(banner.IsShown);
        Run("wait 31");
        Assert.True(banner.IsShown);
        // The level opens at 0 seconds and again at 87 seconds by the commands' waits, both
        // without an interstitial. The next open, at 118 seconds, shows one.
        Run("click Exit", "wait 56", "click BtnLevel(Clone)", "wait 31", "click Exit");
        Assert.DoesNotContain("interstitial", Said());
        Run("click BtnLevel(Clone)");
        Assert.Contains("interstitial shown", Said());
        Assert.Equal(0, Time.timeScale);
        Run("wait 1");
        Assert.InRange(Find("Time").GetComponent<Slider>().value, 90, 98);
        Run("wait 31", "click Exit", "wait 60", "click BtnLevel(Clone)");
        // The later open comes 92 seconds after the first interstitial, so exactly two appear.
        Assert.Equal(2, Said().Split("interstitial shown").Length - 1);
    }

    [Fact]
    public void RateButtonOpensTheStorePage()
    {
        Boot();
        Run("click Like");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.basketballhit", Said());
    }

    [Fact]
    public void AnalyticsLogsTheLevelScreenAndAWin()
    {
        Boot();
        WinLevel1();
        Assert.Contains("analytics screen Level #1", Said());
        Assert.Contains("analytics event Achievement / Level Completed / Level # 1", Said());
        Assert.Contains("analytics event Achievement / Stars collected / Stars 3", Said());
    }
}
