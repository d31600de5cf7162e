namespace Assets.Scripts.Core.View.Screen
{
    // Scene names of the screens, as ScreenManager.ChangeScreen takes them (equal to the ScreenID names).
    public static class ScreenIDs
    {
        public const string LEVEL_SCREEN = "Level";
        public const string MULTIPLAYER_SCREEN = "Multiplayer";
        public const string ALBUM_SCREEN = "Album";
        public const string STADIUM_SCREEN = "Stadium";
        public const string REWARDS_SCREEN = "Rewards";
        public const string TOURNAMENT_SCREEN = "Tournament";
    }
}
