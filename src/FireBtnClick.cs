/*
 * Sets Player.bPressedFireBtn true while the fire button is held and clears it on release. An
 * empty clip on the selected gun triggers a showMsg warning, but the flag is still set.
 */
using UnityEngine;

public class FireBtnClick : MonoBehaviour {

    void OnPress()
    {
        //是否有子弹
        if (GameData.gunsBulletsClip[GameData.curSelectedGun] <= 0)
        {
            Messenger<string>.Broadcast("showMsg", "No Bullets. Please Clice Bullet Icon To Buy.");
        }
        Player.bPressedFireBtn = true;
    }

    public void OnClick()
    {
        Player.bPressedFireBtn=false;
    }
	
}
