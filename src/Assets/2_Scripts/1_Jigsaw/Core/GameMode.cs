/*
 * The three modes; Config holds the chosen one and menu.selectMode its number.
 */
namespace JigsawPro
{
    public enum GameMode
    {
        ColorBlock,
        Classic,
        CakeMode
    }
}
