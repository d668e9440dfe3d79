/*
 * Platforms a configuration can target: Android, iOS or Editor.
 */
namespace FenvaDex.Union
{
    /// <summary>
    /// 配置平台
    /// </summary>
    public enum LGEditorPlatformType
    {
        Android,
        iOS,
        Editor
    }
}
