/**
 * 玩家
 */
public class Player {
    /** 是否按住开火按钮 */
    public static bool bPressedFireBtn = false;

    /** 枪两次射击之间的秒数 */
    public static float ShootingInterval = 0.5f;
}
