using UnityEngine;

namespace JigsawPro
{
    // The albums of each mode, one a theme, set in the inspector.
    public class LevelManager : MonoBehaviour
    {
        public static LevelManager Instance;

        public CBAlbum[] ColorBlockAlbums;
        public ClassicAlbum[] ClassicAlbums;

        /// <summary>
        /// Config.NLevelsInTheme reads Instance, so this Awake must run before it.
        /// </summary>
        void Awake()
        {
            Instance = this;
        }
    }
}
