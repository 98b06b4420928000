/*
 * Runs the end-of-round screen. A showGameOver message saves gun bullets, switches gameState to
 * GAMEOVER, fills the kill, headshot and result labels and raises a win or fail sound event. It
 * may also open a rate prompt and schedules an ad. ResponseGameOverBtn then acts on this screen's
 * buttons: restart play, open a store screen, or share. Both handlers are subscribed in Start.
 */
using UnityEngine;

public class GameOverSniper : MonoBehaviour {

	// Use this for initialization
	void Start () {
        //游戏界面里的Message事件监听
        Messenger<string>.AddListener("ResponseGameOverBtn", ResponseGameOverBtn);

        Messenger<bool>.AddListener("showGameOver", showGameOver);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /**
     * 显示game over界面
     */
    public GameObject gameOverObj;
    public UILabel kills;
    public UILabel headShots;
    public UILabel result;
    public GameObject playObj;
    /**
     * bwin true-胜利 false-失败
     */
    public void showGameOver(bool bwin)
    {
        // Bullets are saved before gameState changes.
        GameData.saveGunBullets();
        GameData.gameState = GameState.GAMEOVER;
        gameOverObj.SetActiveRecursively(true);

        kills.text = GameData.kills.ToString();
        headShots.text = GameData.headshots.ToString();
        if (bwin)
        {
            result.text = "YOU WIN!";
            Messenger.Broadcast("PlayWin");
        }
        else
        {
            result.text = "YOU FAIL!";
            Messenger.Broadcast("PlayFail");
        }

		//弹出评价游戏两次
		if (GameData.rateCount<2) {
			// rateCount is saved before the prompt opens, so the rate prompt appears on at most
			// the first two game overs.
			GameData.saveRateCount(GameData.rateCount + 1);
			U3dCallAndroid.showRateGame();
		}


        //显示广告
        Invoke("DelayShowAds", 1.5f);
    }

    /// <summary>
    /// Reached only by name through the 1.5 second Invoke in showGameOver, so the ad appears after
    /// the result screen is up.
    /// </summary>
    public void DelayShowAds()
    {
        U3dCallAndroid.showAllAds();
    }

    /**
     * 监听按钮信息
     * 
     */
    public void ResponseGameOverBtn(string btnStr)
    {

        if ("RestartBtn".Equals(btnStr))
        {
            //主要需要刷新下数据
            gameOverObj.SetActiveRecursively(false);
            // The play screen is shown first, then the round restarts, then its displayed data is
            // refreshed.
            Messenger.Broadcast("ShowPlay");
            Messenger.Broadcast("startGame");
            Messenger.Broadcast("updatePlayData");
        }
        else if ("ShopBtn".Equals(btnStr))
        {
            //隐藏播放界面
            playObj.SetActiveRecursively(false);
            gameOverObj.SetActiveRecursively(false);
            // The integer Random.Range excludes 10, giving 0 to 9. Values 5 to 9 (half) open
            // weapon switching and 0 to 4 open settings.
            if (Random.Range(0, 10) >= 5)
            {
                    Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);
            }
            else
            {
                Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESETTING);
            }
        }
        else if ("ShareBtn".Equals(btnStr))
        {
            U3dCallAndroid.ShareOther();
        }
    }
}
