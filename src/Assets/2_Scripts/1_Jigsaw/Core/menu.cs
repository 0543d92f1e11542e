using UnityEngine;

namespace JigsawPro
{
    // The menu scene's script; only the mode it selected is used here.
    public class menu : MonoBehaviour
    {
        /// <summary>
        /// Static, so it survives scene loads; holds a GameMode as an int.
        /// </summary>
        public static int selectMode;
    }
}
