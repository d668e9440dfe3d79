/*
 * The SDK's JSON helper, named by the push service's JsonUtility alias.
 */
namespace FenvaDex.Union.UnityExtensions
{
    public static class JsonUtility
    {
    }
}
