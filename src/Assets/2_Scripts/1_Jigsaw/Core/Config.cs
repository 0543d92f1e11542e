namespace JigsawPro
{
    // What the player chose, handed on from scene to scene: the mode, and the theme and level (both from 1).
    public class Config
    {
        public static Config sharedConfig = new Config();

        public GameMode GameMode;
        public int CurrentTheme = 1;
        public int CurrentLevel = 1;

        // The current theme's levels: its album's in LevelManager, or the two cake backgrounds in CakeMode.
        public int NLevelsInTheme
        {
            get
            {
                // CakeMode always has two, without touching LevelManager.
                if (GameMode == GameMode.CakeMode)
                {
                    return 2;
                }
                if (GameMode == GameMode.ColorBlock)
                {
                    // CurrentTheme counts from 1, so 0 or a theme past the albums throws;
                    // LevelManager's Awake must have run.
                    return LevelManager.Instance.ColorBlockAlbums[CurrentTheme - 1].Levels.Length;
                }
                return LevelManager.Instance.ClassicAlbums[CurrentTheme - 1].Levels.Length;
            }
        }
    }
}
