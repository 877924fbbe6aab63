using System;

/// <summary>
/// Game-wide settings; none are read yet.
/// </summary>
[Serializable]
public class GameSettings
{
}
