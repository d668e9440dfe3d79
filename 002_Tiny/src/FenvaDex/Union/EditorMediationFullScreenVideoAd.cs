/*
 * Full-screen ad whose show call does nothing, so no interaction handlers are ever raised from it.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class EditorMediationFullScreenVideoAd : AbsMediationFullScreenVideoAd
    {
        public override void showFullScreenVideoAd()
        {
        }
    }
}
