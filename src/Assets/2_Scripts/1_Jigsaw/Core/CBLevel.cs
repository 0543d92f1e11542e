/*
 * The picture of one ColorBlock level, serializable for the inspector.
 */
using UnityEngine;

namespace JigsawPro
{
    [System.Serializable]
    public class CBLevel
    {
        public Sprite Pic;
    }
}
