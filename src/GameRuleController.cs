using UnityEngine;

namespace HyperCasual {
    public class GameRuleController : SingletonMonoBehaviour<GameRuleController> {
        // The player's character, set in the scene.
        public BallHolderController Player;

        public bool isTournament;
    }
}
