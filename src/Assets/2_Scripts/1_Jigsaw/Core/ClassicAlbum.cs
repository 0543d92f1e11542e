/*
 * One Classic theme's levels, as LevelManager's ClassicAlbums holds them.
 */
namespace JigsawPro
{
    [System.Serializable]
    public class ClassicAlbum
    {
        public ClassicLevel[] Levels;
    }
}
