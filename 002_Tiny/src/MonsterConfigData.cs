/*
 * Holds one monster's configuration and fills it from a single '#'-separated text line.
 */
using System.Collections.Generic;
using Tiny.Config;
public class MonsterConfigData : ConfigBase
{
    public long AssetId;
    public string Name;
    public int MaxHp;
    public float Radius;
    public float MoveSpeed;
    public MonsterType MType;
    public int FirstSkill;
    public float MinBodyScale;
    public List<int> SkillIds = new List<int>();
    public float RadiusScale = 1;
    public float AnimationScale = 1;
    public float AnimationScaleDuration = 1;
    public CategoryType Category = CategoryType.BCell;
    public int MoreLeveId = 2;
    /// <summary>
    /// Fields are read by fixed position from index 2 to index 13. Indices 0 and 1 are skipped, so
    /// Name and SkillIds keep their defaults. For example, "a#b#1001#0.5#…" gives an AssetId of
    /// 1001 and a Radius of 0.5. A short or non-numeric line throws, and float.Parse uses the
    /// current culture.
    /// </summary>
    public override void ParseTxtConfigData(string content)
    {
        string[] monsterData = content.Split('#');
        AssetId = long.Parse(monsterData[2]);
        Radius = float.Parse(monsterData[3]);
        MoveSpeed = float.Parse(monsterData[4]);
        MType = (MonsterType)int.Parse(monsterData[5]);
        MaxHp = int.Parse(monsterData[6]);
        FirstSkill = int.Parse(monsterData[7]);
        MinBodyScale = float.Parse(monsterData[8]);
        RadiusScale = float.Parse(monsterData[9]);
        AnimationScale = float.Parse(monsterData[10]);
        AnimationScaleDuration = float.Parse(monsterData[11]);
        Category = (CategoryType)int.Parse(monsterData[12]);
        MoreLeveId = int.Parse(monsterData[13]);
    }
}
