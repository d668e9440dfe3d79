/*
 * Plain fields; nothing here keeps curLevelExp within curLevelFullExp.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 主城经验：本级已得经验、本级升级所需经验、是否满级
    /// </summary>
    public class MainCityExpModel
    {
        public int curLevelExp;

        public int curLevelFullExp;

        public bool isFullLevel;
    }
}
