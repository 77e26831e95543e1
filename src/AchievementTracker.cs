using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Reports to the games service, once each, the achievements QuestManager shows as earned: all
/// basic, tank or special units for each race, and all scouts for the parasites.
/// </summary>
public class AchievementTracker : MonoBehaviour
{
    // Indexed by QuestManager.RACE (WBC, BAC, VIR, PAR), then by unit group (basic, tank,
    // special, scout); null where there is no achievement.
    private static readonly string[,] ACHIEVEMENT_IDS = new string[,]
    {
        { "achievement_wbc_all_basic", "achievement_wbc_all_tank", "achievement_wbc_all_special", null },
        { "achievement_bac_all_basic", "achievement_bac_all_tank", "achievement_bac_all_special", null },
        { "achievement_vir_all_basic", "achievement_vir_all_tank", "achievement_vir_all_special", null },
        { "achievement_par_all_basic", "achievement_par_all_tank", "achievement_par_all_special", "achievement_par_all_scout" },
    };
    private const int RACE_COUNT = 4;
    private const int GROUP_COUNT = 4;
    private const double COMPLETE_PROGRESS = 100.0;

    // Made by Initialize; nothing is reported before.
    private bool[,] m_isReported;

    public void Initialize()
    {
        m_isReported = new bool[RACE_COUNT, GROUP_COUNT];
    }

    /// <summary>
    /// Reports wait until the player is signed in.
    /// </summary>
    private void Update()
    {
        if (m_isReported == null || QuestManager.Instance == null || !PlayGamesPlatform.Instance.IsAuthenticated())
        {
            return;
        }

        for (int race = 0; race < RACE_COUNT; race++)
        {
            for (int group = 0; group < GROUP_COUNT; group++)
            {
                if (ACHIEVEMENT_IDS[race, group] != null && !m_isReported[race, group] && _IsEarned((QuestManager.RACE)race, group))
                {
                    m_isReported[race, group] = true;
                    PlayGamesPlatform.Instance.ReportProgress(ACHIEVEMENT_IDS[race, group], COMPLETE_PROGRESS, null);
                }
            }
        }
    }

    private bool _IsEarned(QuestManager.RACE race, int group)
    {
        switch (group)
        {
            case 0:
                return QuestManager.Instance.CheckAllBasic(race);
            case 1:
                return QuestManager.Instance.CheckAllTank(race);
            case 2:
                return QuestManager.Instance.CheckAllSpecial(race);
            default:
                return QuestManager.Instance.CheckAllScout(race);
        }
    }
}
