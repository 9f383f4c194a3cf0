/*
 * Enumerates the seven states the game can be in, from start to high score.
 */
namespace TordeNo
{
    public enum GameStatus
    {
        PlayingMode,
        DyingMode,
        StartMode,
        ShowBoostMode,
        PurchaseDiamondsMode,
        GameOverMode,
        HighScoreMode
    }
}
