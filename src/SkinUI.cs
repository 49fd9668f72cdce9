using System;
using System.Collections.Generic;
using UnityEngine;
using HyperCasual;

/// <summary>
/// The skins, each unlocked by an achievement.
/// </summary>
public class SkinUI : SingletonMonoBehaviour<SkinUI>
{
    [Serializable]
    public class Skin
    {
        public AchievementSystem.Achievement achievement;
        public Model skinUiInstance;
    }

    [SerializeField] private List<Skin> skins = new List<Skin>();

    /// <summary>The skin that the achievement unlocks, or null.</summary>
    public Skin GetSkinFromAchievement(AchievementSystem.Achievement achievement)
    {
        return skins.Find(skin => skin.achievement == achievement);
    }
}
