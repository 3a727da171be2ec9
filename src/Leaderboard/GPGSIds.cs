/*
 * Groups string ID constants for five achievements and one leaderboard, letting callers refer to
 * each through a named constant.
 */
namespace Leaderboard
{
    public static class GPGSIds
    {
        /// <summary>
        /// These are const fields, so each value is compiled into every assembly that uses it;
        /// after changing one, rebuild those assemblies too.
        /// </summary>
        public const string achievement_achievement_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";
        public const string achievement_achievement_2_incremental = "ACHIEVEMENT_2_INCREMENTAL_ID_PLACEHOLDER";
        public const string achievement_achievement_1 = "ACHIEVEMENT_1_ID_PLACEHOLDER";
        public const string leaderboard_road_craft = "LEADERBOARD_ROAD_CRAFT_ID_PLACEHOLDER";
        public const string achievement_achievement_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";
        public const string achievement_achievement_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";
    }
}
