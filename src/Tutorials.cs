using System;
using System.Collections.Generic;

/// <summary>
/// Tutorial dialogs by level number; endless is -1.
/// </summary>
[Serializable]
public class Tutorials
{
    public Dictionary<int, TutorialItem> items;

    /// <summary>
    /// Null when the level has no tutorial.
    /// </summary>
    public TutorialItem GetTutorial(int level)
    {
        TutorialItem item;
        items.TryGetValue(level, out item);
        return item;
    }
}
