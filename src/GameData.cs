/*
 * Holds the game's shared static state: the screen state, the sound and language flags, kill and
 * headshot counts, the selected gun and each gun's clip bullets. The clip bullets and the rate
 * count are loaded from PlayerPrefs when the class's statics initialize; saveGunBullets and
 * saveRateCount write them back, and saveRateCount also updates the field.
 */
using UnityEngine;

/**
 * 游戏数据
 */
public class GameData {
    public static GameState gameState = GameState.GAMEMENU;

    /** 声音开关 */
    public static bool isSound = true;

    /** 是否是中文环境 */
    public static bool bCh = false;

    public static string packageName = "com.sniper.game";

    public static int kills = 0;

    public static int headshots = 0;

    /** 0-AK47 1-Gun */
    public static int curSelectedGun = 0;

    /**
     * 每把枪弹夹里的子弹数
     */
    public static int[] gunsBulletsClip = { PlayerPrefs.GetInt("gunsBulletsClip0", 30), PlayerPrefs.GetInt("gunsBulletsClip1", 5) };

    public static void saveGunBullets()
    {
        for (int i = 0; i < gunsBulletsClip.Length; i++)
        {
            PlayerPrefs.SetInt("gunsBulletsClip" + i, gunsBulletsClip[i]);
        }
    }

    /**
     * 弹出评价游戏的次数
     */
    public static int rateCount = PlayerPrefs.GetInt("rateCount", 0);

    public static void saveRateCount(int count)
    {
        rateCount = count;
        PlayerPrefs.SetInt("rateCount", count);
    }
}
