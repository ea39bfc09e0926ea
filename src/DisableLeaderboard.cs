/*
 * Harmony prefixes that block both leaderboard score submissions while the mod is enabled:
 * returning false skips the game's method, and returning true lets it run.
 */
using HarmonyLib;

namespace gravityOil
{
    [HarmonyPatch]
    public static class DisableLeaderboard
    {

        [HarmonyPatch(typeof(LeaderboardController), "SubmitCyberGrindScore")]
        [HarmonyPrefix]
        public static bool SubmitCyberGrindScore_Prefix()
        {
            // The flag is read on every call, so changing it in the config applies to the next
            // submission.
            if (GraviUtils.modEnabled)
                return false;
            return true;
        }

        [HarmonyPatch(typeof(LeaderboardController), "SubmitLevelScore")]
        [HarmonyPrefix]
        public static bool SubmitLevelScore_Prefix()
        {
            if (GraviUtils.modEnabled)
                return false;
            return true;
        }
    }
}
