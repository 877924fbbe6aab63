using UnityEngine;

/// <summary>
/// One achievement row. Unlocked achievements show at full strength, locked ones dimmed. The
/// unlock flag is the one GameServicesController keeps in PlayerPrefs under the achievement's name.
/// </summary>
public class AchievementUIItem : MonoBehaviour
{
    #region EXPOSED
    public GameServicesController.Achievement achievement;
    public tk2dBaseSprite icon;
    /// <summary>
    /// Shown only while the achievement is locked; optional.
    /// </summary>
    public GameObject lockedMark;
    #endregion

    public bool IsUnlocked
    {
        get { return PlayerPrefs.GetInt(achievement.ToString(), 0) == 1; }
    }

    public void Init()
    {
        bool unlocked = IsUnlocked;
        icon.color = icon.SetAlphaColor(unlocked ? 1f : 0.35f);
        if (lockedMark != null)
        {
            lockedMark.SetActive(!unlocked);
        }
    }
}
