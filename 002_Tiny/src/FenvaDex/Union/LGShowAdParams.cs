namespace FenvaDex.Union
{
    public class LGShowAdParams
    {
        /// <summary>
        /// 广告位置参数
        /// </summary>
        public LGRitScenesType RitScenesType;
        
        /// <summary>
        /// 在 LGRitScenesType 为 CUSTOMIZE_SCENES 的时候，需要传入具体的广告版位。
        /// 与广告联盟的运营确认后，进行上传
        /// </summary>
        public  string CustomRitScenes;
    }
}
