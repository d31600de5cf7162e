namespace Assets.Scripts.Core.Unlockables.Achievements
{
    /// <summary>
    /// Different achievements data sets.
    /// </summary>
    public enum AchievementGroup : int
    {
        /// <summary>
        /// Represents all achievements.
        /// </summary>
        All = 0,

        /// <summary>
        /// Represents all lockable achievements.
        /// </summary>
        AllLocked = 1,

        /// <summary>
        /// Achievements checked on demand on group 1.
        /// </summary>
        GlobalOnDemandGroup1 = 2,

        /// <summary>
        /// Achievements checked on demand on group 2.
        /// </summary>
        GlobalOnDemandGroup2 = 3,

        /// <summary>
        /// Achievements checked on demand on group 3.
        /// </summary>
        GlobalOnDemandGroup3 = 4,

        /// <summary>
        /// Achievements checked on demand on group 4.
        /// </summary>
        GlobalOnDemandGroup4 = 5,

        /// <summary>
        /// First timer (looped) 1 second.
        /// </summary>
        Global_1STimerGroup = 6,

        /// <summary>
        /// Achievements that must be checked each frame while the level is running.
        /// </summary>
        LevelEachFrameGroup = 7,

        /// <summary>
        /// Achievements that must be checked 15 times per second while the level is running.
        /// </summary>
        Level15FramesGroup = 8,

        /// <summary>
        /// Achievements that must be checked 60 times per second while the level is running.
        /// </summary>
        Level60FramesGroup = 9,

        /// <summary>
        /// Achievements checked when the level ends.
        /// </summary>
        LevelEndGroup = 10,

        N_OF_GROUPS = 11
    }
}
