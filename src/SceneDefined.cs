/// <summary>
/// Names the build scenes by path under one folder and by build index: Logo 0, Splash 1, Game 2.
/// </summary>
public class SceneDefined
{
    public class Name
    {
        public const string ScenePath = "_SwordManNewStyle/Scenes/";
        /// Scenes with index order in Build setting
        public const string Splash = ScenePath + "Splash";
        public const string Logo = ScenePath + "Logo";
        public const string Game = ScenePath + "NewGameScene";

    }

    public enum Index
    {
        Logo = 0,
        Splash = 1,
        Game = 2
    }
}
