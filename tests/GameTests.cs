/*
 * Drives the example's scene with Scene.Run commands and checks the screens, labels, broadcast
 * messages, Android calls and started sounds that result. The game keeps its state in statics, so
 * tests run one at a time. The constructor resets the game state, sound flag and ad count,
 * rebuilds the scene and runs one frame so every Start has run. The calls and sounds fields alias
 * static lists that NewScene clears rather than replaces, so each test sees only its own entries;
 * heard collects messages from listeners the test adds.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/**
 * Each test starts the example's scene afresh and drives it with the example's own commands.
 */
public class GameTests {
    List<string> heard = new List<string>();
    List<string> calls = AndroidJavaObject.activity.calls;
    List<string> sounds = AudioSource.started;
    GameObject play;

    public GameTests()
    {
        GameData.gameState = GameState.GAMEMENU;
        GameData.isSound = true;
        U3dCallAndroid.showAdsCount = 0;
        Scene.Build();
        // Found before the first frame, while Play is still active; after Start it is hidden and
        // Find would return null, as the first test shows.
        play = GameObject.Find("Play");
        Engine.Step(Scene.frame);
    }

    /// <summary>
    /// Splits on single spaces without dropping empty words, so commands here must have exactly one
    /// space between words.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Scene.Run(command.Split(' '));
        }
    }

    /** Runs the commands, then checks the sounds started since the last check. */
    void Expect(string commands, params string[] started)
    {
        // Commands are separated by a comma and a space; the assertion checks the exact sounds in
        // order, so passing none asserts that nothing started.
        Run(commands.Split(", "));
        Assert.Equal(started, sounds);
        sounds.Clear();
    }

    void Hear(string message)
    {
        // Listeners under one name are combined, so a message that the game also listens for
        // reaches both the game and the test.
        Messenger.AddListener(message, () => heard.Add(message));
    }

    void Hear<T>(string message)
    {
        Messenger<T>.AddListener(message, arg => heard.Add(message + " " + arg));
    }

    static string Text(string label)
    {
        return GameObject.Find(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void MenuStartShowsOnlyTheMenuThenAdMob()
    {
        Assert.NotNull(GameObject.Find("Menu"));
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Null(GameObject.Find("Play"));
        // After the constructor's frame, wait 0.9 brings game time to 30 frames (0.9375 s), and
        // wait 0.2 adds 7 more (1.15625 s), so addAdMob falls between those times.
        Run("wait 0.9");
        Assert.Empty(calls);
        Run("wait 0.2");
        Assert.Equal(new[] { "addAdMob" }, calls);
    }

    [Fact]
    public void MenuButtons()
    {
        Hear<GameState>("ShowStore");
        Hear("buttonClick");
        Run("click PlayBtn");
        Assert.Null(GameObject.Find("Menu"));
        Run("click ShopBtn", "click SettingBtn", "click ShareBtn", "click RateBtn", "click ExitBtn");
        // PlayBtn, ShopBtn and SettingBtn broadcast ShowStore before buttonClick; Share, Rate and
        // Exit only broadcast buttonClick and call the activity, Exit twice.
        Assert.Equal(new[] { "ShowStore GAMEMAP", "buttonClick", "ShowStore GAMESHOP", "buttonClick", "ShowStore GAMESETTING",
            "buttonClick", "buttonClick", "buttonClick", "buttonClick" }, heard);
        Assert.Equal(new[] { "ShareOther", "rateGame", "OpenExitAds", "showAdMobInterstitial" }, calls);
    }

    [Fact]
    public void BackKeyByState()
    {
        Hear<string>("ResponsePlayBtn");
        Hear<string>("ResponseStoreBtn");
        Hear<GameState>("ShowStore");
        Run("state GAMEPLAY", "key Escape", "state GAMESTORE", "key Escape", "state GAMEMENU", "key Escape", "state GAMEOVER", "key Escape");
        Assert.Equal(new[] { "ResponsePlayBtn BackBtn", "ResponseStoreBtn BackBtn" }, heard.Take(2));
        // From GAMEOVER the back key may lead to either state, so both are accepted.
        Assert.Contains(heard[2], new[] { "ShowStore GAMESWITCHWEAPONS", "ShowStore GAMESETTING" });
        Assert.Equal(new[] { "OpenExitAds", "showAdMobInterstitial" }, calls);
    }

    [Fact]
    public void ShowMenu()
    {
        Run("click PlayBtn", "state GAMEPLAY", "send ShowMenu");
        Assert.Equal(GameState.GAMEMENU, GameData.gameState);
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void ButtonsInTheOtherStates()
    {
        Hear<string>("ResponsePlayBtn");
        Hear<string>("ResponseStoreBtn");
        Hear<string>("ResponseWeaponsBtn");
        Hear<string>("ResponseGameOverBtn");
        Hear("buttonClick");
        Run("state GAMEPLAY", "click PlayBtn", "state GAMEMAP", "click SettingBtn", "state GAMEOVER", "click ShareBtn");
        Assert.Equal(new[] { "ResponsePlayBtn PlayBtn", "ResponseStoreBtn SettingBtn", "ResponseWeaponsBtn SettingBtn", "buttonClick",
            "ResponseGameOverBtn ShareBtn", "buttonClick" }, heard);
        Assert.Equal(new[] { "ShareOther" }, calls);
    }

    [Fact]
    public void FireButton()
    {
        Hear<string>("showMsg");
        GameData.curSelectedGun = 1;
        GameData.gunsBulletsClip[1] = 0;
        Run("press FireBtn");
        Assert.True(Player.bPressedFireBtn);
        Run("click FireBtn");
        Assert.False(Player.bPressedFireBtn);
        GameData.gunsBulletsClip[1] = 5;
        Run("press FireBtn");
        // The held flag follows press and click; only the press with the empty gun shows the
        // message, and the press after refilling does not.
        Assert.Equal(new[] { "showMsg No Bullets. Please Clice Bullet Icon To Buy." }, heard);
    }

    [Fact]
    public void GameOverWonAndLost()
    {
        GameData.kills = 12;
        GameData.headshots = 3;
        GameData.gunsBulletsClip[0] = 7;
        GameData.saveRateCount(0);
        Run("send showGameOver true");
        Assert.Equal(GameState.GAMEOVER, GameData.gameState);
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal(new[] { "12", "3", "YOU WIN!" }, new[] { Text("Kills"), Text("HeadShots"), Text("Result") });
        Assert.Equal("win", sounds[0]);
        Assert.Equal(7, PlayerPrefs.GetInt("gunsBulletsClip0", 0));
        Assert.Equal(new[] { "showRateGame" }, calls);
        // wait 1.4 runs 45 frames (1.406 s) and wait 0.1 four more (1.531 s), so the interstitial
        // comes between those times after the game over.
        Run("wait 1.4");
        Assert.DoesNotContain("showAdMobInterstitial", calls);
        Run("wait 0.1");
        Assert.Equal("showAdMobInterstitial", calls.Last());

        sounds.Clear();
        // Both losses play fail, yet across the three game overs only two rating prompts appear
        // and rateCount ends at 2.
        Run("send showGameOver false", "send showGameOver false");
        Assert.Equal("YOU FAIL!", Text("Result"));
        Assert.Equal(new[] { "fail", "fail" }, sounds);
        Assert.Equal(2, calls.Count(call => call == "showRateGame"));
        Assert.Equal(2, PlayerPrefs.GetInt("rateCount", 0));
    }

    [Fact]
    public void GameOverButtons()
    {
        Hear("ShowPlay");
        Hear("startGame");
        Hear("updatePlayData");
        Hear<GameState>("ShowStore");
        Run("send showGameOver true", "click RestartBtn");
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Equal(new[] { "ShowPlay", "startGame", "updatePlayData" }, heard);

        play.SetActiveRecursively(true);
        Run("send showGameOver true", "click ShopBtn");
        Assert.Null(GameObject.Find("GameOver"));
        Assert.False(play.activeSelf);
        Assert.Contains(heard[3], new[] { "ShowStore GAMESWITCHWEAPONS", "ShowStore GAMESETTING" });
        Run("click ShareBtn");
        Assert.Equal("ShareOther", calls.Last());
    }

    [Fact]
    public void GameSounds()
    {
        // The radio first sounds between 4.94 s and 5.16 s of game time, and next between 19.97 s
        // and 20.19 s, about 15 s apart.
        Expect("wait 4.9");
        Expect("wait 0.2", "radio0");
        Expect("wait 14.8");
        Expect("wait 0.2", "radio0");
        // the menu music plays outside the menu, and is paused in it
        Expect("state GAMEPLAY, wait 20", "menuSound");
        Expect("state GAMEMENU, state GAMEPLAY", "radio0", "menuSound");

        Expect("send PlayWin, send PlayFail, send PlayHit, send PlayNiceSound, send PlayMenuSoundAudio", "win", "fail", "hit0", "nice0", "menuSound");
        for (int i = 0; i < 6; i++)
        {
            // Each round's second footStep starts nothing while the first one-second clip plays,
            // so six rounds give six steps, climbing the four clips and turning back.
            Run("call GameSniper footStep", "call GameSniper footStep", "wait 1");
        }
        Assert.Equal(new[] { "footStep0", "footStep1", "footStep2", "footStep3", "footStep2", "footStep1" }, sounds);
    }

    [Fact]
    public void GunSounds()
    {
        Expect("call Gangster PlayerdDie, call Gangster AK47ShootSound, call Gangster AK47BoltpullSound, call Gangster GunShootSound",
            "die0", "Ak47Shoot", "Ak47boltpull", "Shoot");
        // Counting the call's own frame, the AK-47 reload's clipout sounds within the first 1.656
        // s and its clipin between 1.656 s and 1.781 s.
        Expect("call Gangster AK47ClipSound, wait 1.6", "Ak47clipout");
        Expect("wait 0.1", "Ak47clipin");
        // The other gun's reload plays clipout between 0.281 s and 0.406 s, clipin between 0.469 s
        // and 0.594 s, and boltpull between 1.313 s and 1.438 s.
        Expect("call Gangster GunClipSound, wait 0.25");
        Expect("wait 0.1", "clipout");
        Expect("wait 0.05");
        Expect("wait 0.1", "clipin");
        Expect("wait 0.7");
        Expect("wait 0.1", "boltpull");
    }

    [Fact]
    public void AndroidBridge()
    {
        for (int i = 0; i < 30; i++)
        {
            // Thirty calls start with the interstitial, use both ad calls, and are each counted
            // once.
            U3dCallAndroid.showAllAds();
        }
        Assert.Equal("showAdMobInterstitial", calls[0]);
        Assert.Equal(new[] { "showAdMobInterstitial", "showChartboost" }, calls.Distinct().OrderBy(call => call));
        Assert.Equal(30, U3dCallAndroid.showAdsCount);
        calls.Clear();
        U3dCallAndroid.showTapjoy();
        Assert.Equal(new[] { "showTapJoy" }, calls);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // zh-CN reads as Chinese and en-US does not; the machine's culture is put back so later
        // tests keep it.
        CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
        Assert.True(U3dCallAndroid.isZh());
        Assert.False(U3dCallAndroid.isValidPackage());
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Assert.False(U3dCallAndroid.isZh());
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void SoundOffSilencesEverySoundThatChecksIt()
    {
        GameData.isSound = false;
        // With sound off, no trigger here starts a clip, and neither do the menu music or the
        // radio over 21 s.
        Run("state GAMEPLAY", "send PlayWin", "send PlayFail", "send PlayHit", "send PlayMenuSoundAudio", "call GameSniper footStep",
            "call Gangster PlayerdDie", "call Gangster AK47ShootSound", "call Gangster AK47ClipSound", "call Gangster AK47ClipInSound",
            "call Gangster AK47BoltpullSound", "call Gangster GunShootSound", "call Gangster GunClipSound", "call Gangster GunClipInSound",
            "call Gangster GunBoltpullSound", "state GAMEMENU", "wait 21");
        Assert.Empty(sounds);
    }

    [Fact]
    public void SoundsAreNotRestartedWhilePlayingBeforeTheirTime()
    {
        Expect("call Gangster PlayerdDie, call Gangster PlayerdDie", "die0");
        // The second AK-47 shot, 3 frames (0.094 s) after the first, is ignored; the third, one
        // frame later at 0.125 s, plays.
        Expect("call Gangster AK47ShootSound, wait 0.05, call Gangster AK47ShootSound", "Ak47Shoot");
        Expect("call Gangster AK47ShootSound", "Ak47Shoot");
        // The gun shot repeats only after a gap: at 0.4375 s it is skipped, and at 0.531 s it
        // plays, on either side of ShootingInterval's 0.5 s.
        Expect("call Gangster GunShootSound, wait " + (Player.ShootingInterval - 0.1f) + ", call Gangster GunShootSound", "Shoot");
        Expect("wait 0.05, call Gangster GunShootSound", "Shoot");
        Expect("call Gangster AK47ClipSound, call Gangster AK47ClipSound, wait 2", "Ak47clipout", "Ak47clipin");
    }
}
