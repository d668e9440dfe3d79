/*
 * Supplies two string-to-string maps, one of identifiers and one of extra parameters.
 */
using System.Collections.Generic;

namespace FenvaDex.Union
{
    public interface ILGAppParam
    {
        Dictionary<string, string> GetAppSSIDs();

        Dictionary<string, string> GetExtraParams();
    }
}
