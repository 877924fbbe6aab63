/*
 * Converts flat level numbers into episode labels of the form "episode-position", with 60 levels
 * per episode. The two formatters join GetLevelEpisode and GetNumberInEpisode with a dash, and one
 * reads the level from the player's data.
 */
using UnityEngine;

public static class LevelHelper {
    public const int LAST_LEVEL = 360;

    public static string[] FLAG_LABELS = new string[]
        {
            "SVK", "CAN", "ECU", "SGP", "NGA", "EU", "IRL", "VEN", "NLD", "SRB", "SWE", "NIC", "BEL",
            "IRQ", "UKR", "PER", "PRT", "GTM", "AFG", "ESP", "IND", "ROU", "CZE", "COL", "FRA", "ARE",
            "HRV", "ITA", "EST", "AUT", "GBR", "BOL", "POL", "FIN", "BGR", "AGO", "BRA", "RUS", "SCO",
            "PRY", "ENG", "MEX", "TUR", "AUS", "USA", "DEU", "GRC", "HUN", "SAU", "ARG", "CHL", "DNK",
            "ARM", "JPN", "EGY", "BRB", "NZL", "ISR", "CHN", "SLE", "SYR", "NOR", "WAL", "KOR", "URY",
            "PAN", "MUS", "CHE", "VAT", "THA"
        };


    /// <summary>
    /// A multiple of 60 closes its episode. For example, 120 gives 2, while 121 gives 121/60 + 1 =
    /// 3.
    /// </summary>
    public static int GetLevelEpisode(int level) {
        return (level % 60 == 0) ? level / 60 : level / 60 + 1;
    }

    /// <summary>
    /// Subtracts the start offset of the level's 60-level band. For example, 121 falls in the band
    /// ending at 180, so it gives 1. Levels above 300 all subtract 300.
    /// </summary>
    public static int GetNumberInEpisode(int level) {
        if (level <= 60) {
            return level;
        }
        if (level <= 120) {
            return level - 60;
        }
        if (level <= 180) {
            return level - 120;
        }
        if (level <= 240) {
            return level - 180;
        }
        if (level <= 300) {
            return level - 240;
        }
        return level - 300;
    }

    public static int GetTotalEpisodes() {
        return 6;
    }

    public static string GetFormattedCurrentLevel() {
        return GetLevelEpisode(DataController.PlayerData.GetCurrentLevel()) + "-" + GetNumberInEpisode(DataController.PlayerData.GetCurrentLevel());
    }

    public static string GetFormattedLevel(int level) {
        return GetLevelEpisode(level) + "-" + GetNumberInEpisode(level);
    }
}
