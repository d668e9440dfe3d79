namespace FenvaDex.Union
{
    /// <summary>
    /// 分享预览回调（可选）
    /// </summary>
    public interface ILGDouyinShareVideoPreviewCallback
    {
        /// <summary>
        /// 抖音最终分享预览页将要出现，可以选择应用的UI隐藏（避免UI重叠）
        /// </summary>
        void OnPreviewWillShow();

        /// <summary>
        ///  抖音最终分享预览页将要消失，可以恢复应用的UI显示
        /// </summary>
        void OnPreviewWillClose();
    }
}
