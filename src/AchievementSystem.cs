/// <summary>
/// The game's achievements.
/// </summary>
public class AchievementSystem
{
    public class Achievement
    {
    }
}
