/*
 * Empty common base for the mediation ad types, so they can be handled as one type.
 */
namespace FenvaDex.Union
{
    public class BaseMediationAd
    {
    }
}
