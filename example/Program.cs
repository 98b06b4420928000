/**
 * Does Unity's part for the game's scripts: builds the scene, runs the frames and delivers
 * clicks, keys, animation events and messages, one typed command a line (see README.md).
 */
using System;
using UnityEngine;

// Build must come before this first Step: Step starts each active behaviour that has not started
// yet, so the first printed state already reflects every Start call.
Scene.Build();
Engine.Step(Scene.frame);
Scene.PrintState();
string line;
// ReadLine returns null at end of input, which ends the program; every command runs at least one
// frame before the state is printed again.
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries drops the empty words that leading or repeated spaces would give, so
    // "click  PlayBtn" still splits into two words.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // A failing command, such as an unknown key name for Enum.Parse or a non-number after wait, is
    // reported and skipped, and the state is still printed.
    try
    {
        Scene.Run(words);
    }
    catch (Exception e)
    {
        Console.WriteLine("cannot run \"" + line + "\": " + e.Message);
    }
    Scene.PrintState();
}

/**
 * The scene that Unity would load, with the game's real classes, and the commands that drive it.
 */
public static class Scene {
    /** Seconds a frame. */
    public const float frame = 1f / 32;

    /// <summary>
    /// NewScene comes first, so objects, pending Invokes and listeners from an earlier build don't
    /// survive a rebuild. All five game components sit on GameSniper, so one SendMessage to it
    /// reaches each of them.
    /// </summary>
    public static void Build()
    {
        Engine.NewScene();
        GameObject sniper = new GameObject("GameSniper");
        GameSoundController gs = sniper.AddComponent<GameSoundController>();
        // Clips numbers its names from zero, so this single death clip is named die0 and the four
        // footsteps footStep0 to footStep3.
        gs.dieClips = Clips("die", 1);
        gs.Ak47Shoot = Clip("Ak47Shoot");
        gs.Ak47clipin = Clip("Ak47clipin");
        gs.Ak47clipout = Clip("Ak47clipout");
        gs.Ak47boltpull = Clip("Ak47boltpull");
        gs.Shoot = Clip("Shoot");
        gs.clipin = Clip("clipin");
        gs.clipout = Clip("clipout");
        gs.boltpull = Clip("boltpull");
        GameSoundController2 gs2 = sniper.AddComponent<GameSoundController2>();
        gs2.fail = Clip("fail");
        gs2.win = Clip("win");
        gs2.hit = Clips("hit", 1);
        gs2.radio = Clips("radio", 1);
        gs2.menuSound = Clip("menuSound");
        gs2.footStepClips = Clips("footStep", 4);
        gs2.nices = Clips("nice", 1);

        GameObject menu = new GameObject("Menu");
        GameObject gameOver = new GameObject("GameOver");
        GameObject play = new GameObject("Play");
        MenuSniperNew menuSniper = sniper.AddComponent<MenuSniperNew>();
        menuSniper.menuObj = menu;
        menuSniper.guiObjs = new GameObject[] { gameOver, play };
        GameOverSniper gameOverSniper = sniper.AddComponent<GameOverSniper>();
        gameOverSniper.gameOverObj = gameOver;
        gameOverSniper.kills = new GameObject("Kills").AddComponent<UILabel>();
        gameOverSniper.headShots = new GameObject("HeadShots").AddComponent<UILabel>();
        gameOverSniper.result = new GameObject("Result").AddComponent<UILabel>();
        gameOverSniper.playObj = play;
        sniper.AddComponent<LevelSniper>();

        foreach (string button in new string[] { "PlayBtn", "ShopBtn", "SettingBtn", "ShareBtn", "RateBtn", "ExitBtn", "RestartBtn" })
        {
            new GameObject(button).AddComponent<BtnClick>();
        }
        new GameObject("FireBtn").AddComponent<FireBtnClick>();
        new GameObject("Gangster").AddComponent<GangsterSoundControllerS>();
    }

    /** A short blank clip. */
    static AudioClip Clip(string name)
    {
        // With length 1, a playing source stops once Move has added up one second of frames, which
        // is 32 frames at the scene's frame length, unless it loops.
        return new AudioClip { name = name, length = 1f };
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = Clip(name + i);
        }
        return clips;
    }

    /** One command, then its frames. */
    public static void Run(string[] words)
    {
        int frames = 1;
        // Find skips inactive objects, so a command naming a hidden screen or button reports that
        // no object has that name; a one-word command falls to default without reading words[1].
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words.Length > 1 ? words[0] : "")
        {
            case "click":
            case "press":
            case "call":
                if (target == null)
                {
                    Console.WriteLine("no object named " + words[1]);
                }
                else
                {
                    // call sends the last word as the method name: "call GameSniper footStep"
                    // sends footStep to each behaviour on GameSniper.
                    target.SendMessage(words[0] == "click" ? "OnClick" : words[0] == "press" ? "OnPress" : words[words.Length - 1]);
                }
                break;
            case "key":
                // The pressed key is cleared at the end of the frame, so only the Update calls of
                // the one frame this command runs see it.
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "send":
                // With no third word the message is sent without an argument; "true" or "false"
                // goes as a bool, and any other word as a string.
                if (words.Length < 3)
                {
                    Messenger.Broadcast(words[1]);
                }
                else if (bool.TryParse(words[2], out bool arg))
                {
                    Messenger<bool>.Broadcast(words[1], arg);
                }
                else
                {
                    Messenger<string>.Broadcast(words[1], words[2]);
                }
                break;
            case "wait":
                // Rounds up to whole frames: wait 0.9 gives 0.9 × 32 = 28.8, so 29 frames, and
                // wait 0 or a negative time still runs one frame.
                frames = Math.Max(1, (int)Math.Ceiling(float.Parse(words[1]) / frame));
                break;
            case "state":
                // the state that the screens outside this code (play, store, map) set
                GameData.gameState = Enum.Parse<GameState>(words[1]);
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(frame);
        }
    }

    public static void PrintState()
    {
        Console.WriteLine("[" + GameData.gameState + "] shown:"
            + (GameObject.Find("Menu") != null ? " Menu" : "")
            + (GameObject.Find("GameOver") != null ? " GameOver" : "")
            + (GameObject.Find("Play") != null ? " Play" : "")
            + " | Kills=" + Text("Kills") + " HeadShots=" + Text("HeadShots") + " Result=" + Text("Result")
            + " | fire held: " + Player.bPressedFireBtn);
    }

    static string Text(string label)
    {
        return "\"" + GameObject.Find(label).GetComponent<UILabel>().text + "\"";
    }
}
