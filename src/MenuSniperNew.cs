/*
 * Drives the main menu. Start hides every object in guiObjs, shows menuObj, and shows a banner ad
 * after a second. MenuBtnResponse hides the menu and asks for a store-style screen in GAMEMAP,
 * GAMESHOP or GAMESETTING mode, or calls the Android bridge. Update turns the Escape key into the
 * current screen's back message. ShowMenu returns the game to GAMEMENU.
 */
using UnityEngine;

/**
 * Menu界面的脚本文件 -new
 */
public class MenuSniperNew : MonoBehaviour {
    public GameObject menuObj;
    public GameObject[] guiObjs;

	// Use this for initialization
    private bool bShowAdmob = true;
	void Start () {
        //监听消息，响应Menu界面的按钮事件
        Messenger<string>.AddListener("MenuBtnResponse", MenuBtnResponse);

        Messenger.AddListener("ShowMenu", ShowMenu);
        //首先把其下所有UI界面置于隐藏状态
        foreach(GameObject guiObj in guiObjs)
        {
            // Everything is hidden first so that only the menu is visible at launch.
            guiObj.SetActiveRecursively(false);
        }
        //menu界面显示
        menuObj.SetActiveRecursively(true);
        Invoke("showAdmob", 1f);
    }

    public void showAdmob()
    {
        //初始化Admob
       U3dCallAndroid.showAdmob();
    }

    private float switchBannerAdsTime = 0f;
    void Update()
    {
        //back key press on the ANDROID device
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //返回首界面
            switch (GameData.gameState)
            {
                case GameState.GAMEPLAY:
                    Messenger<string>.Broadcast("ResponsePlayBtn", "BackBtn");
                    break;
                case GameState.GAMEMENU:
                    // Back on the menu behaves like the Exit button.
                    Messenger<string>.Broadcast("MenuBtnResponse", "ExitBtn");
                    break;
                case GameState.GAMESWITCHWEAPONS:
                case GameState.GAMESETTING:
                case GameState.GAMESHOP:
                // GAMESTORE is listed here though BtnClick has no case for it.
                case GameState.GAMESTORE:
                case GameState.GAMEMAP:
                    Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn");
                    break;
                case GameState.GAMEOVER:
                    // Back on the game-over screen acts like its Shop button, not a restart.
                    Messenger<string>.Broadcast("ResponseGameOverBtn", "ShopBtn");
                    break;
            }
            
        }
    }
    /**
     * 响应MENU界面的按钮的事件
     */
    public void MenuBtnResponse(string btnname)
    {
        if ("PlayBtn".Equals(btnname))
        {
			menuObj.SetActiveRecursively(false);
            // Play opens the store-style screen in map mode, not gameplay directly.
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMEMAP);
        }else if("ShopBtn".Equals(btnname)){
			menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
		}else if("SettingBtn".Equals(btnname)){
			menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESETTING);
		}else if("ShareBtn".Equals(btnname)){
            U3dCallAndroid.ShareOther();
		}else if("RateBtn".Equals(btnname)){
            U3dCallAndroid.rateGame();
		}else if("ExitBtn".Equals(btnname)){
            U3dCallAndroid.OpenExitDialog();
            // The exit dialog and an interstitial ad are requested together.
            U3dCallAndroid.showAllAds();
		}
    }

    public void ShowMenu()
    {
        // The state is set before the menu is shown, so Escape and BtnClick route to the menu
        // handlers straight away.
        GameData.gameState = GameState.GAMEMENU;
        menuObj.SetActiveRecursively(true);
    }
   
}
