/*
 * Single callback reporting whether authorization was granted.
 */
namespace FenvaDex.Union
{
    public interface ILGIDFARequireCallback
    {
        /// <summary>
        /// 返回授权状态
        /// </summary>
        /// <param name="hasAuthorized">true 已授权；false 未授权</param>
        void OnResult(bool hasAuthorized);
    }
}
