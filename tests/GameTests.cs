/*
 * Tests that reset the game's static state, start it through Program.Start and drive it with the
 * same text commands Program.Run accepts, then check captured console output, found scene objects
 * and static fields. All tests share static state (Engine, Console, Time, LeanTween), so the
 * assembly attribute turns off parallel runs. Ad answers and level loads land on later frames, so
 * most checks come after a "wait" command or an Engine.Frame call.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SDK.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as a new process would and drives it as the example does.
public class GameTests
{
    StringWriter output = new StringWriter();

    /// <summary>
    /// Runs the fixture setup in order: drain frames, clear statics, fix the seed, capture output,
    /// then start the program.
    /// </summary>
    public GameTests()
    {
        // Three zero-length frames run any listener answers an earlier test left queued, before
        // this test's state is set.
        for (int i = 0; i < 3; i++) Engine.Frame(0);
        // Both private statics of MenuControl go back to null by reflection, so values from an
        // earlier test do not carry over.
        foreach (var f in new[] { "countPlay", "sdkControl" }) typeof(MenuControl).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioControl.enablesound = true;
        Application.quit = false;
        // A fixed seed makes every random roll the same on each run, so counts and positions in
        // the asserts repeat.
        UnityEngine.Random.InitState(3);
        // Output is redirected before Program.Start, so start-up text, such as the start_app ad
        // line, reaches Said.
        Console.SetOut(output);
        Program.Start();
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    string Said { get { return output.ToString(); } }

    /// <summary>
    /// GameObject.Find here stands for "the panel or object is on screen".
    /// </summary>
    static bool Shows(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// The 0.1 s wait lets the loaded scene run its first frames before the test looks at it.
    /// </summary>
    static void Level(string name)
    {
        Application.LoadLevel(name);
        Run("wait 0.1");
    }

    static void ClearWave()
    {
        // The cap of 40 hits ends the loop even if a wave never empties.
        for (int i = 0; i < 40 && GameManager.Instance.ListEnemy.Count > 0; i++) Run("hit");
    }

    static void ClearWaves()
    {
        // These x positions are where waves start: WavesHoldThePlayerThenTheBossShows shows 1.9
        // starts none and 3, 9 and 15 each start one.
        foreach (var x in new[] { "3", "9", "15" })
        {
            Run("move " + x + " 0", "wait 0.1");
            ClearWave();
        }
    }

    static void Lose()
    {
        // Ten hits empty the player's health; TheLastHealthOpensTheLosingPanel shows nine are not
        // enough.
        for (int i = 0; i < 10; i++) PlayerControl.Instance.Hit();
    }

    /// <summary>
    /// Player health is read as the fill of its health bar, 1 when full.
    /// </summary>
    static float PlayerHealth { get { return PlayerControl.Instance._mau.Mau.fillAmount; } }

    [Fact]
    public void AdRoundTrip()
    {
        Run("wait 0.2");
        var ads = new InterstitialAdControl();
        string said = "";
        ads.AdLoaded += (s, a) => said += "loaded " + a.param + ";";
        ads.AdDismissed += (s, a) => said += "dismissed " + a.param + ";";
        ads.AdError += (s, a) => said += "error " + a.param + " " + (a.error != null) + ";";
        ads.setAdListener();
        ads.loadAds("x");
        // The load answer is queued for a later frame, so nothing has arrived inside the call.
        Assert.Equal("", said);
        Engine.Frame(0);
        ads.showAds("x");
        Engine.Frame(0);
        // The first show removed the loaded placement, so this second one gets the error answer
        // with a message, giving "True".
        ads.showAds("x");
        Engine.Frame(0);
        Assert.Equal("loaded x;dismissed x;error x True;", said);
    }

    [Fact]
    public void MenuStartShowsStartAppAndPlayShowsThePreloadedAd()
    {
        // 0.2 s is enough for the start_app ad to load and show; sprite name 4 is the sound-on
        // icon.
        Run("wait 0.2", "state");
        Assert.Contains("ad shown: start_app", Said);
        Assert.Contains("sound icon 4", Said);
        Run("tap Menu Play");
        Assert.Contains("ad shown: go_to_play", Said);
        // The level change waits on the go_to_play ad, so it has not happened in the same frame as
        // the tap.
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PlayWithoutAnAdLoadsTheLevelAtOnce()
    {
        // Tapping before the go_to_play ad has loaded skips the ad and loads level 1 within 0.04
        // s.
        Run("tap Menu Play", "wait 0.04");
        Assert.Equal(1, Application.loadedLevel);
        Assert.DoesNotContain("ad shown: go_to_play", Said);
    }

    [Fact]
    public void SoundRateAndEscape()
    {
        Run("tap Menu sound", "tap Menu rate", "state");
        Assert.False(AudioControl.enablesound);
        Assert.Contains("sound icon 5", Said);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.fightergame", Said);
        Assert.DoesNotContain("sound bt", Said);
        Level("menu");
        Run("state");
        // Reloading the menu keeps sound off, so the icon is still 5.
        Assert.EndsWith("sound icon 5" + Environment.NewLine, Said);
        Run("tap Menu sound");
        Assert.Contains("sound 527_bgm_a", Said);
        Assert.Equal("4", GameObject.Find("Sound").GetComponent<UISprite>().spriteName);
        Run("key Escape");
        Assert.True(Application.quit);
    }

    [Fact]
    public void WavesHoldThePlayerThenTheBossShows()
    {
        Level("a");
        var gm = GameManager.Instance;
        Run("move 1.9 0", "wait 0.1");
        Assert.Empty(gm.ListEnemy);
        Run("move 3 0", "wait 0.1");
        // Stepping to x 3 starts a wave of two enemies and holds the player in mission mode.
        Assert.Equal(2, gm.ListEnemy.Count);
        Assert.True(PlayerControl.Instance._isMission);
        Run("hit", "hit", "hit");
        Assert.Single(gm.ListEnemy);
        Run("hit", "hit", "hit");
        // Three hits kill one enemy; killing the second brings the next group of two, and mission
        // rises to 1 while the player stays held.
        Assert.Equal(2, gm.ListEnemy.Count);
        Assert.Equal(1, gm.mission);
        Assert.True(PlayerControl.Instance._isMission);
        ClearWave();
        Assert.False(PlayerControl.Instance._isMission);
        Run("move 9 0", "wait 0.1");
        Assert.Equal(2, gm.ListEnemy.Count);
        Run("hit", "hit", "hit", "hit", "hit", "hit");
        // At x 9 six hits leave three enemies, so this wave's next group is larger.
        Assert.Equal(3, gm.ListEnemy.Count);
        ClearWave();
        Run("move 15 0", "wait 0.1");
        Assert.False(gm.bioss.gameObject.activeSelf);
        ClearWave();
        // The boss shows only once the third wave is cleared; level b has its own boss object.
        Assert.True(gm.bioss.gameObject.activeSelf);
        Level("b");
        ClearWaves();
        Assert.True(GameManager.Instance.noss.gameObject.activeSelf);
    }

    [Fact]
    public void EnemiesRunAtThePlayerAttackAndDie()
    {
        Level("a");
        Run("move 3 0", "wait 3");
        Assert.True(PlayerHealth < 1);
        var enemies = GameManager.Instance.ListEnemy.ToList();
        // After three seconds every enemy has run up to the player, within 0.6 of x 3, and has
        // hurt it.
        Assert.All(enemies, e => Assert.InRange(e.transform.position.x, 2.4f, 3.6f));
        Run("hit", "hit", "hit");
        // A killed enemy leaves ListEnemy at once but stays in the scene in its die state.
        var dead = enemies.Except(GameManager.Instance.ListEnemy).Single();
        Assert.Equal(EnemyControl.status.die, dead.GetComponent<EnemyControl>().stt);
        Run("wait 1.5");
        // By 1.5 s later its object is gone from Engine.objects while the other enemy remains.
        Assert.DoesNotContain(dead, Engine.objects);
        Assert.Single(enemies.Intersect(Engine.objects));
        Run("hit", "hit", "hit", "wait 3");
        Assert.Equal(2, GameManager.Instance.ListEnemy.Count);
        Assert.All(GameManager.Instance.ListEnemy, e => Assert.InRange(e.transform.position.x, 2.4f, 3.6f));
    }

    [Fact]
    public void TheBossFightsFallsAndOpensTheWinPanel()
    {
        Level("a");
        ClearWaves();
        var boss = GameManager.Instance.bioss;
        Run("wait 6");
        Assert.InRange(boss.transform.position.x, 14, 17);
        Assert.True(PlayerHealth < 1);
        Run("hit", "hit", "hit", "hit");
        // Four hits leave the boss bar at 0.2; the fifth only plays its hit animation, and the
        // sixth opens Win with Next and stops time.
        Assert.Equal(0.2f, boss._mau.Mau.fillAmount, 3);
        Run("hit");
        Assert.Equal("hit", boss._ani.state);
        Assert.False(Shows("Over"));
        Run("hit");
        Assert.True(Shows("Win") && Shows("Next") && !Shows("Lose"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheLastHealthOpensTheLosingPanel()
    {
        Level("a");
        for (int i = 0; i < 9; i++) PlayerControl.Instance.Hit();
        Assert.False(Shows("Over"));
        PlayerControl.Instance.Hit();
        Assert.True(Shows("Lose") && !Shows("Win") && !Shows("Next"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTheLevel()
    {
        Level("a");
        Run("move 3 0", "wait 0.1", "tap GameManager PauseButton");
        float x = GameManager.Instance.ListEnemy[0].transform.position.x;
        Run("wait 1");
        Assert.True(Shows("PausePanel"));
        // With the pause panel up the enemy does not move during a one-second wait.
        Assert.Equal(x, GameManager.Instance.ListEnemy[0].transform.position.x);
    }

    [Fact]
    public void TheEndPanelShowsItsAdsThenChangesScene()
    {
        Level("a");
        Lose();
        Run("tap Over replay", "wait 0.1");
        // Replay reloads level 1, hides the end panel and puts timeScale back to 1.
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Shows("Over"));
        Assert.Equal(1, Time.timeScale);
        ClearWaves();
        // Six hits kill the boss after the waves are cleared, as in
        // TheBossFightsFallsAndOpensTheWinPanel.
        for (int i = 0; i < 6; i++) Run("hit");
        Run("wait 0.1", "tap Over Next");
        Assert.Contains("ad shown: next_level", Said);
        Run("wait 0.1");
        // Next shows the next_level ad first, then loads level 2.
        Assert.Equal(2, Application.loadedLevel);
        Lose();
        Run("wait 0.1", "tap Over Home", "wait 0.1");
        Assert.Contains("ad shown: back_to_menu", Said);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HomeBeforeItsAdLoadsGoesStraightToTheMenu()
    {
        Level("a");
        Lose();
        // Within 0.04 s the back_to_menu ad has not loaded, so Home loads the menu without it.
        Run("tap Over Home", "wait 0.04");
        Assert.Equal(0, Application.loadedLevel);
        Assert.DoesNotContain("ad shown: back_to_menu", Said);
    }

    [Fact]
    public void TheManaBarRefillsOverTenSeconds()
    {
        Level("a");
        Run("tap ManaBar Change 0", "wait 5");
        // Spending the bar refills it linearly over ten seconds: 5 s gives about 0.5.
        Assert.InRange(PlayerControl.Instance.manal, 0.45f, 0.55f);
        // Spent again mid-refill: the earlier refill is cancelled, one runs.
        Run("tap ManaBar Change 0", "wait 3");
        Assert.InRange(PlayerControl.Instance.manal, 0.25f, 0.35f);
        // Reflection into the LeanTween stub's list shows only one refill tween is left.
        Assert.Single((System.Collections.IList)typeof(LeanTween).GetField("tweens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
        Run("wait 7.1");
        // After 7.1 s more the tween has passed its end and leaves exactly 1, since Advance clamps
        // elapsed to the tween's time.
        Assert.Equal(1, PlayerControl.Instance.manal);
        Assert.Equal(1, GameObject.Find("ManaBar").GetComponent<UISprite>().fillAmount);
    }
}
