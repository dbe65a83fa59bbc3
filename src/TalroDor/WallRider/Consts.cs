using UnityEngine;


namespace TalroDor.WallRider {
    public class Consts : MonoBehaviour{

        /// <summary>
        /// Each must match a tag defined in the Unity editor.
        /// </summary>
        public const string TAG_GROUND = "Ground";
        public const string TAG_WALL = "Wall";
        public const string TAG_SPIKE = "Spike";
        public const string TAG_SUCCEED = "Succeed";
        public const string TAG_TRIGGERSPAWNER = "TriggerSpawner";

        /// <summary>
        /// Changing these keys leaves previously saved scores unread.
        /// </summary>
        public const string PLAYERPREF_LAST_SCORE = "LASTSCORE";
        public const string PLAYERPREFS_HIGHSCORE = "BESTSCORE";

        public const string SCENE_GAME = "Game";
    }
}
