/*
 * A button of the main city's main menu. Values are the menu children's names (0 发展, 1 卡牌,
 * 2 服务, 3 采购, 4 展厅); callers only cast ModuleId values to it.
 */
namespace Tiny
{
    public enum MainCityBtnType
    {
    }
}
