/*
 * Links in-game trophy types to the games service. Each type that has a case maps to an
 * achievement id string read from the app resources. Progress values from 0 to 1 become either
 * incremental progress or a full unlock. Showing achievements waits for any running sign-in to
 * finish and then requires the user to be signed in.
 */
using System;
using System.Text;

namespace TordeNo
{
    static public class PlatformTrophies
    {
        static string getString(int val)
        {
            return g.activity.GetString(val);
        }

        static public string getTrophyIdentifier(TrophyType tt)
        {
            switch (tt)
            {
                case TrophyType.BeatEpisode1: return getString(TordeNo.Resource.String.achievement_clear_episode_1);
                case TrophyType.BeatEpisode2: return getString(TordeNo.Resource.String.achievement_clear_episode_2);
                case TrophyType.BeatEpisode3: return getString(TordeNo.Resource.String.achievement_clear_episode_3);
                case TrophyType.BeatEpisode4: return getString(TordeNo.Resource.String.achievement_clear_episode_4);
                case TrophyType.BeatEpisode5: return getString(TordeNo.Resource.String.achievement_clear_episode_5);
                case TrophyType.BeatEpisode6: return getString(TordeNo.Resource.String.achievement_clear_episode_6);
                case TrophyType.Kill100Mummies: return getString(TordeNo.Resource.String.achievement_kill_100_mummies);
                case TrophyType.Kill500Troopers: return getString(TordeNo.Resource.String.achievement_kill_500_troopers);
                case TrophyType.Kill1000Zombies: return getString(TordeNo.Resource.String.achievement_kill_1000_zombies);
                case TrophyType.Rescue100Hostages: return getString(TordeNo.Resource.String.achievement_rescue_100_hostages);
                case TrophyType.Pick5000Coins: return getString(TordeNo.Resource.String.achievement_pick_5000_coins);
                case TrophyType.Get128Stars: return getString(TordeNo.Resource.String.achievement_get_128_stars);
                case TrophyType.Convert50Cash: return getString(TordeNo.Resource.String.achievement_use_5_cash);
            }
            // Types without a case, such as BeatTutorial, get null, which externalProgressSubmit
            // treats as nothing to send.
            return null;
        }

        static public void showAchievements()
        {
            if (g.gamesServices.IsSigningIn())
            {
                g.gamesServices.AfterSignInProcess(() => { _showAchievements(); });
                return;
            }
            _showAchievements();
        }

        static void _showAchievements()
        {
            if (!g.gamesServices.IsSignedIn()) return;
            g.gamesServices.ShowAchievements();
        }

        static public void externalProgressSubmit(TrophyType tt, float percentage, bool isProgressive)
        {
            string id = getTrophyIdentifier(tt);
            if (id == null) return;
            // Progress is capped at 1; values below 0 pass through unchanged.
            if (percentage >= 1)
                percentage = 1;
            // Progressive achievements receive the value scaled to thousandths, e.g. 0.25 sends
            // 250 and 1 sends 1000; other achievements are unlocked only when the capped value
            // reaches exactly 1, and get nothing before that.
            if (isProgressive)
                g.gamesServices.SetAchievementProgress(id, (int)(percentage * 1000));
            else if (percentage == 1)
                g.gamesServices.UnlockFullAchievement(id);
        }


    }
}
