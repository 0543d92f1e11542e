/*
 * One ColorBlock theme's levels, as LevelManager's ColorBlockAlbums holds them.
 */
namespace JigsawPro
{
    [System.Serializable]
    public class CBAlbum
    {
        public CBLevel[] Levels;
    }
}
