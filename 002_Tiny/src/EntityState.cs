/// <summary>
/// 怪物实体当前状态(MonsterData.State，由SetState设置)
/// </summary>
public enum EntityState
{
}
