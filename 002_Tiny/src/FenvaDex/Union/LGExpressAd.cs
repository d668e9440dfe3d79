/*
 * An express (template-rendered) ad, as the express-ad listeners report it.
 */
namespace FenvaDex.Union
{
    public class LGExpressAd
    {
    }
}
