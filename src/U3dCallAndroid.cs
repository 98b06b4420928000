/*
 * Static bridge from Unity to the Android activity. Each method gets UnityPlayer.currentActivity
 * through AndroidJavaClass and calls an activity method by name, so it works only in an Android
 * player whose activity defines those methods. showAllAds alternates between two ad providers, and
 * showAdsCount forces the first call to AdMob.
 */
using UnityEngine;

public class U3dCallAndroid
{
    
    /// <summary>
    /// Static counter of showAllAds calls. It resets when the process restarts because nothing here
    /// saves it.
    /// </summary>
    public static int showAdsCount = 0;

    /**
     * 判断是否是一个有效的包
     */
    public static bool isValidPackage()
    {
        // Also sets GameData.bCh from the locale as a side effect. The result is true only when
        // the package name equals GameData.packageName and the activity's getSign result contains
        // the fixed substring.
        GameData.bCh = isZh();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = (AndroidJavaObject)jc.GetStatic<AndroidJavaObject>("currentActivity");
        string packageName = jo.Call<string>("getPackageName");
        string signIn = jo.Call<string>("getSign");
        return GameData.packageName.Equals(packageName) && signIn.Contains("@bf2c4670");
    }

    /**
     * 检测是否是中文环境
     */
    public static bool isZh()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string landcountry = jo.Call<string>("getLandC");
        // Only the exact string "zh-CN" counts, so any other locale value returns false.
        if ("zh-CN".Equals(landcountry))
        {
            return true;
        }
        return false;
    }
    
    
    private static int rV = -1;
    public static void showAllAds()
    {
        // The integer range gives 0 or 1. For example, with showAdsCount at 0, rV is forced to 1,
        // AdMob shows and the count becomes 1; later calls pick Chartboost or AdMob at even odds.
        rV = Random.Range(0, 2);
        if (showAdsCount == 0)
        {
            rV = 1;
        }
        switch (rV)
        {
           case 0: showChartboostAds();
                  break;
           case 1: ShowAdMobInterstitial();
                  break;
           default: ShowAdMobInterstitial();
                  break;
        }
        showAdsCount++;
    }
    
    private static int show3Ads = -1;

    /**
     * Chartboost
     */
    public static void showChartboostAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showChartboost");
    }
    
    /**
     * 显示Tapjoy广告
     */
    public static void showTapjoy()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showTapJoy");
    }
    /**
     * 评价游戏
     * */
    public static void rateGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("rateGame");
    }
    
    /**
     * 评价游戏
     * */
    public static void showRateGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showRateGame");
    }
    
    /**
     * ShowAdmobInterstitial
     */
    public static void ShowAdMobInterstitial()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showAdMobInterstitial");
    }
    
    /**
     * 分享
     */ 
    public static void ShareOther()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("ShareOther");
    }
    
    /**
     * 退出游戏
     */
    public static void OpenExitDialog()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Java method invoked is named OpenExitAds, not OpenExitDialog.
        jo.Call("OpenExitAds");
    }
    /**
     * 初始化Admob
     */
    public static void showAdmob()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Despite the name, this calls the activity's addAdMob method.
        jo.Call("addAdMob");
    }
}
