namespace DorlaVia.Unlockables.Achievements
{
    public enum AchievementGroup
    {
        All = 0,
        AllLocked = 1,
        GlobalOnDemandGroup1 = 2,
        GlobalOnDemandGroup2 = 3,
        GlobalOnDemandGroup3 = 4,
        GlobalOnDemandGroup4 = 5,
        /// <summary>
        /// Global group is checked after the timer expires for the first time
        /// </summary>
        Global_1STimerGroup = 6,
        /// <summary>
        /// LevelEachFrameGroup is checked at the end of each frame
        /// </summary>
        LevelEachFrameGroup = 7,
        /// <summary>
        /// Level15FramesGroup is checked 15 frames after the level start, or immediately after if the level is shorter than that
        /// </summary>
        Level15FramesGroup = 8,
        /// <summary>
        /// Level60FramesGroup is checked 60 frames after the level start, or immediately after if the level is shorter than that
        /// </summary>
        Level60FramesGroup = 9,
        /// <summary>
        /// LevelEndGroup is checked when the level stops
        /// </summary>
        LevelEndGroup = 10,
        /// <summary>
        /// Special group used for counting groups that should only be checked after a level ends. Do not use for anything.
        /// </summary>
        N_OF_GROUPS = 11,
    }
}
