using System;

/// <summary>
/// Localization keys of one tutorial dialog.
/// </summary>
[Serializable]
public class TutorialItem
{
    public string localizedKeyTextTitle;
    public string localizedKeyText;
}
