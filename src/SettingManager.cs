using HyperCasual;

/// <summary>
/// The game's settings, as the scene holds them.
/// </summary>
public class SettingManager : SingletonMonoBehaviour<SettingManager>
{
    /// <summary>The fewest seconds between two interstitials.</summary>
    public float IntersticialSec = 60.0f;
}
