using UnityEngine;

/// <summary>
/// Switches the menu between the day and night look, and hands out the matching sprite
/// collection for in-game sprites built later.
/// </summary>
public class DarkThemeMenuController : MonoBehaviour
{
    #region EXPOSED
    public tk2dSpriteCollectionData dayInGameCollection;
    public tk2dSpriteCollectionData nightInGameCollection;
    /// <summary>
    /// Shown only by day.
    /// </summary>
    public GameObject[] dayObjects = new GameObject[0];
    /// <summary>
    /// Shown only at night.
    /// </summary>
    public GameObject[] nightObjects = new GameObject[0];
    #endregion

    private bool darkTheme;

    /// <summary>
    /// Applies the player's saved choice.
    /// </summary>
    public void ReloadTheme()
    {
        ReloadTheme(DataController.shopData.darkThemeEnabled == 1);
    }

    public void ReloadTheme(bool dark)
    {
        darkTheme = dark;
        foreach (GameObject go in dayObjects)
        {
            go.SetActive(!dark);
        }
        foreach (GameObject go in nightObjects)
        {
            go.SetActive(dark);
        }
    }

    public tk2dSpriteCollectionData getInGameCollection()
    {
        return darkTheme ? nightInGameCollection : dayInGameCollection;
    }
}
