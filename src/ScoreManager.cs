using HyperCasual;

public class ScoreManager : SingletonMonoBehaviour<ScoreManager> {
    // Set by the match: the player's place in the last match (1 is a win) and losses in a row.
    public int playerOrder;
    public int continuousFailTimes;
}
