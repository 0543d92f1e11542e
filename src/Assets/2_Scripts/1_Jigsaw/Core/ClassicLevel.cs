/*
 * The picture of one Classic level, serializable for the inspector.
 */
using UnityEngine;

namespace JigsawPro
{
    [System.Serializable]
    public class ClassicLevel
    {
        public Sprite Pic;
    }
}
