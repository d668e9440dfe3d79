/*
 * Sensitive-word check results, numbered from 1, so a default of zero matches no member.
 */
namespace FenvaDex.Union
{
    /// <summary>
    /// 敏感词检测结果
    /// </summary>
    public enum SensitiveWordsEnum
    {
        PASS = 1,
        REJIECT = 2,
        UNKNOW = 3
    }
}
