/*
 * Holds the player's progress, top score, play count, tutorial list and settings as one
 * serializable object. Getters only read fields; each setter changes one field and then calls
 * DataController.SavePlayer. SetLanguage also switches LanguageManager to the new language. Bonus
 * progress is kept per track, and a track's level index runs from 1 up to its size in
 * bonusLevelSizes.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;

/// <summary>
/// The player's progress and settings; every change saves the player at once.
/// </summary>
[Serializable]
public class PlayerData
{
    /// <summary>
    /// Number of bonus levels for each bonus track: one flag level per label.
    /// </summary>
    private static readonly int[] bonusLevelSizes = new int[] { LevelHelper.FLAG_LABELS.Length };

    private int currentLevel;
    /// <summary>
    /// Current level of each bonus track, indexed like bonusLevelSizes; both have one entry, so
    /// track 0 is the only index that does not throw.
    /// </summary>
    private int[] bonusLevels;
    /// <summary>
    /// Level numbers whose tutorial has been shown, each held at most once.
    /// </summary>
    private List<int> tutorialsSeen;
    private int topScore;
    private int endlessNumOfPlays;
    private bool sounds;
    private bool music;
    private string language;
    private bool adsRemoved;

    public PlayerData()
    {
        currentLevel = 1;
        // The one bonus track starts at its first level.
        bonusLevels = new int[] { 1 };
        tutorialsSeen = new List<int>();
        topScore = 0;
        endlessNumOfPlays = 0;
        sounds = true;
        music = true;
        language = "en";
        adsRemoved = false;
    }

    public int EndlessNumOfPlays { get { return endlessNumOfPlays; } }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    public void IncreaseLevel()
    {
        currentLevel++;
        DataController.SavePlayer();
    }

    public int GetBonusLevel(int track)
    {
        return bonusLevels[track];
    }

    public int GetBonusLevelSize(int track)
    {
        return bonusLevelSizes[track];
    }

    /// <summary>
    /// False when the track has no next level; the last level then stays the current one.
    /// </summary>
    public bool IncreaseBonusLevel(int track)
    {
        // Example: with a size of 5, level 4 becomes 5 and saves; at 5 the method returns false
        // and nothing is saved.
        if (bonusLevels[track] >= bonusLevelSizes[track])
        {
            return false;
        }
        bonusLevels[track]++;
        DataController.SavePlayer();
        return true;
    }

    public bool IsTutorialSeen(int level)
    {
        return tutorialsSeen.Contains(level);
    }

    public void CheckTutorialAsSeen(int level)
    {
        // A level already listed adds nothing and skips the save.
        if (!tutorialsSeen.Contains(level))
        {
            tutorialsSeen.Add(level);
            DataController.SavePlayer();
        }
    }

    public int GetTopScore()
    {
        return topScore;
    }

    public void SetTopScore(int score)
    {
        // Stores the score without comparing; EndlessController checks GetTopScore before calling.
        topScore = score;
        DataController.SavePlayer();
    }

    public void IncreaseEndlessPlays()
    {
        endlessNumOfPlays++;
        DataController.SavePlayer();
    }

    public bool IsSounds()
    {
        return sounds;
    }

    public bool IsMusic()
    {
        return music;
    }

    public void ToggleSounds()
    {
        sounds = !sounds;
        DataController.SavePlayer();
    }

    public void ToggleMusic()
    {
        music = !music;
        DataController.SavePlayer();
    }

    public string GetLanguage()
    {
        return language;
    }

    public void SetLanguage(string lang)
    {
        language = lang;
        // The shown texts switch before the player is saved.
        LanguageManager.Instance.ChangeLanguage(lang);
        DataController.SavePlayer();
    }

    public bool IsAdsRemoved()
    {
        return adsRemoved;
    }

    public void SetRemoveAds()
    {
        adsRemoved = true;
        DataController.SavePlayer();
    }
}
