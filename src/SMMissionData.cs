/*
 * Models missions as nested lists: a map's SMMissionData holds per-level SMLevelMission entries,
 * and each of those holds SMMission records. A level's stars are its completed missions, and
 * totals are summed upward. SMMission also builds its own rich-text labels and gets icons from
 * Global.Instance.SpriteCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class SMMissionData
{
    public List<SMLevelMission> ListLevelMission = new List<SMLevelMission>();
    public bool ShowUI = true;

    public SMMissionData()
    {
        ListLevelMission.Add(new SMLevelMission());
    }

    public void CloneMisson(SMMissionData data)
    {
    }

    public int GetTotalStars()
    {
        return ListLevelMission.Sum(mission => mission.GetStars());
    }
}

[Serializable]
public class SMLevelMission
{
    public int level;
    public int zone;
    public List<SMMission> ListMission;

    /// <summary>
    /// Starts with one default mission, so a newly built level holds one mission.
    /// </summary>
    public SMLevelMission()
    {
        SMMission sm = new SMMission();
        ListMission = new List<SMMission>() {sm};
    }

    public int GetStars()
    {
        return ListMission.Count(mission => mission.IsCompleted());
    }
}

[Serializable]
public class SMMission
{
    public int Id;
    public int Zone;
    public int Level;
    public string Name;
    public string Description;
    public SMMissionType Type;
    public int CompletedCount;
    public int TargetAmount;
    public int CurrentAmount;
    public string TargetId;
    public int SelectedTarget;

    /// <summary>
    /// This form leaves Name and Description unset; the two other constructors fill them with
    /// placeholder text.
    /// </summary>
    public SMMission()
    {
        Id = 0;
        Level = 0;
        Zone = 1;
        Type = SMMissionType.Discovery;
        TargetAmount = 0;
        TargetId = "E1";
        SelectedTarget = 0;
        CompletedCount = 0;
    }

    public SMMission(int level)
    {
        Id = 0;
        Zone = 1;
        Level = level;
        Name = "Name";
        Description = "Description";
        Type = SMMissionType.Discovery;
        TargetAmount = 0;
        TargetId = "E1";
        SelectedTarget = 0;
    }

    public SMMission(int level, int id)
    {
        Id = id;
        Zone = 1;
        Level = level;
        Name = "Name";
        Description = "Description";
        Type = SMMissionType.Discovery;
        TargetAmount = 0;
        TargetId = "E1";
        SelectedTarget = 0;
    }

    /// <summary>
    /// Copies zone, level and progress but keeps this mission's own Id, type and target.
    /// </summary>
    public void CloneTheSameTypeData(SMMission mission)
    {
        Zone = mission.Zone;
        Level = mission.Level;
        CurrentAmount = mission.CurrentAmount;
    }

    public void Reset()
    {
        CurrentAmount = 0;
    }

    /// <summary>
    /// A Discovery mission is done once the total reaches 1, whatever TargetAmount says. Other
    /// types need CurrentAmount plus tempAddCount to reach TargetAmount: 3 done plus 2 pending
    /// against a target of 5 counts as complete, and a target of 0 completes at once.
    /// </summary>
    public bool IsCompleted(int tempAddCount = 0)
    {
        if (Type == SMMissionType.Discovery)
        {
            return CurrentAmount + tempAddCount >= 1;
        }

        return CurrentAmount + tempAddCount >= TargetAmount;
    }

    /// <summary>
    /// Kill reads Defeat, Discovery reads Discover, and every other type reads Collect. The text is
    /// orange once the mission is completed and white before.
    /// </summary>
    public string GetDescription()
    {
        var result = Type == SMMissionType.Kill
            ? "Defeat"
            : Type == SMMissionType.Discovery
                ? "Discover"
                : "Collect";
        result = (IsCompleted() ? "<color=\"orange\">" : "<color=\"white\">") + result + "</color>";
        return result;
    }

    /// <summary>
    /// With progress, 3 done of 5 gives 3/5; without progress, just 5. The color follows the same
    /// rule as GetDescription.
    /// </summary>
    public string GetQuantity(bool progress = true)
    {
        var result = TargetAmount.ToString();
        if (progress)
        {
            result = CurrentAmount + "/" + result;
        }

        result = (IsCompleted() ? "<color=\"orange\">" : "<color=\"white\">") + result + "</color>";
        return result;
    }

    /// <summary>
    /// Kill missions show an enemy icon for TargetId; all other types use the drop item icon.
    /// </summary>
    public Sprite GetTargetIcon()
    {
        return Type == SMMissionType.Kill
            ? Global.Instance.SpriteCache.GetEnemyIcon(TargetId)
            : Global.Instance.SpriteCache.GetDropItemIcon(TargetId);
    }

    public Sprite GetStar()
    {
        return IsCompleted()
            ? Global.Instance.SpriteCache.GetCommonSprite("star_active")
            : Global.Instance.SpriteCache.GetCommonSprite("star_inactive");
    }
}
