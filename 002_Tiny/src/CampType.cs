/// <summary>
/// 怪物实体所属阵营(MonsterData.Camp)
/// </summary>
public enum CampType
{
}
