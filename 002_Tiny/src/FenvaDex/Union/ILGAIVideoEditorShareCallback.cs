/*
 * Receives the AI video editor share outcome as an LGAIVideoEditorShareResult, plus progress
 * updates while editing runs.
 */
using UnityEngine;
namespace FenvaDex.Union
{
    public interface ILGAIVideoEditorShareCallback
    {
        /// <summary>
        /// 分享失败时调用
        /// </summary>
        /// <param name="shareResult">分享失败的信息</param>
        void OnFail(LGAIVideoEditorShareResult shareResult);
        /// <summary>
        /// 分享成功时调用
        /// </summary>
        /// <param name="shareResult">分享成功信息</param>
        void OnSuc(LGAIVideoEditorShareResult shareResult);

        /// <summary>
        /// Progress arrives as a plain int, with no result object.
        /// </summary>
        void OnEditingProgress(int progress);
    }
}
