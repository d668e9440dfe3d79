/*
 * Numeric ids for every tutorial step, grouped into one range per guide. The values travel as
 * plain ints, on GuideSignal.guideStepSignal or as the argument to TradeGuide.Guide, and also
 * serve as keys for GuideManager.ShowGuide; ExhibitionGuide uses 40004 to look up a GuideConfig
 * entry. Because they are const, they can be case labels in the switch statements that route a
 * step id to its handler, and an id without a case is ignored there.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// Only constants are declared, so the class is used through its type name and never needs an
    /// instance. A new exhibition or trade step needs a value inside that guide's range and a case
    /// in that guide's switch, or dispatching it has no effect.
    /// </summary>
    public class GuideId
    {
        /// <summary>
        /// 第一个引导 点击手机屏幕
        /// </summary>
        public const int stepOne_StartId = 10001;

        // ************ 餐厅合成引导 20001 ~ 20999 *************
        /*
         * 手指指向汽水机
         */
        public const int stepTwo_20001 = 20001;

        /*
         * 手指指向工具
         */
        public const int stepTwo_20002 = 20002;

        /*
         * 点击冒泡出现工具界面合成冰淇淋
         */
        public const int stepTwo_20003 = 20003;

        /*
         * 关闭工具界面
         */
        public const int stepTwo_20004 = 20004;

        /*
         * 手指指向改造
         */
        public const int stepTwo_20005 = 20005;

        /*
         * 进入改造模式
         */
        public const int stepTwo_20006 = 20006;

        /*
         * 飘字已解锁新接单
         */
        public const int stepTwo_20007 = 20007;

        /*
         * 改造模式手指点击雪柜
         */
        public const int stepTwo_20008 = 20008;

        /*
         * 改造模式手指点击确定升级
         */
        public const int stepTwo_20009 = 20009;

        // ************ 派 遣 引 导 30001 ~ 30999 *************

        /*
         * 点击冰淇淋派遣 边缘贝塞尔曲线
         */
        public const int stepThree_30001 = 30001;

        /*
         * 手指点击雪柜卡片
         */
        public const int stepThree_30002 = 30002;

        /*
         * 关闭改造界面，手指点击钟表时间
         */
        public const int stepThree_30003 = 30003;

        /*
         * 关闭钟表手指指向坐标
         */
        public const int stepThree_30004 = 30004;

        /*
         * 手指指向公告移动方向 文字为农场信息
         */
        public const int stepThree_30005 = 30005;

        /*
         * 手指指向换肤按钮
         */
        public const int stepThree_30006 = 30006;

        /*
         * 返回 视线聚焦公告
         */
        public const int stepThree_30007 = 30007;

        /*
         * 点击公告旁边的首页按钮
         */
        public const int stepThree_30008 = 30008;

        /*
         * 手指指向商城基础钻石价格
         */
        public const int stepThree_30009 = 30009;

        // ************ 展 览 引 导 40001 ~ 40999 *************
        /*
         * 手指指向首页展览按钮
         */
        public const int stepFour_40001 = 40001;
        /*
         * 展览引导
         */
        public const int stepFour_40002 = 40002;
        /*
         * 点击主界面调研图册按钮
         */
        public const int stepFour_40003 = 40003;
        /*
         * 点击浴缸子界面
         */
        public const int stepFour_40004 = 40004;
        /*
         * 点击派遣
         */
        public const int stepFour_40005 = 40005;
        /*
         * 关闭弹窗点击按钮
         */
        public const int stepFour_40006 = 40006;
        /*
         * 关闭主界面
         */
        public const int stepFour_40007 = 40007;
        /*
         * 点击展览按钮（第三次引导）
         */
        public const int stepFour_40008 = 40008;
        /*
         * 调研展览完成界面引导（本次）
         */
        public const int stepFour_40009 = 40009;
        /*
         * 领取展览奖励按钮
         */
        public const int stepFour_40010 = 40010;

        // ************ 外 贸 引 导 50001 ~ 50999 *************
        /*
         * 步骤1:手指按着商城
         */
        public const int stepFive_50001 = 50001;

        /*
         * 步骤2:引导打开外贸界面，手指指向关卡
         */
        public const int stepFive_50002 = 50002;

        /*
         * 步骤3:引导点击商人
         */
        public const int stepFive_50003 = 50003;

        /*
         * 步骤4:引导点击道具，提示按照以下步骤，验收，同意
         */
        public const int stepFive_50004 = 50004;

        /*
         * 步骤5:提交道具
         */
        public const int stepFive_50005 = 50005;

        /*
         * 步骤6:引导关闭
         */
        public const int stepFive_50006 = 50006;
    }
}
