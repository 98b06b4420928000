/**
 * 游戏状态
 */
public enum GameState {
    /// <summary>
    /// Listed first, so it is also default(GameState).
    /// </summary>
    GAMEMENU,
    GAMEPLAY,
    GAMESWITCHWEAPONS,
    GAMESETTING,
    GAMESHOP,
    GAMESTORE,
    GAMEMAP,
    GAMEOVER
}
