/*
 * Share outcome callback: failure and success both receive an LGDouYinShareResult, and OnSaveAlbum
 * receives the list of saved file paths.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public interface ILGDouYinShareCallback
    {
        /// <summary>
        /// 分享失败
        /// </summary>
        /// <param name="shareResult">失败信息</param>
        void OnFail(LGDouYinShareResult shareResult);

        /// <summary>
        /// 分享成功
        /// </summary>
        /// <param name="shareResult"></param>
        void OnSuc(LGDouYinShareResult shareResult);

        //Android分享成功保存到相册
        void OnSaveAlbum(List<string> filePathList);
    }
}
