/*
 * Sends the ShowMosaic signal for a tenant. The IRuningData overloads cast to TenantData, so any
 * other runtime data throws InvalidCastException.
 */
using Tiny.SimpleECS;

namespace Tiny.Gamelogic
{
    public class TenantMosaic
    {
        public static void ShowMosaic(IRuningData data)
        {
            ShowMosaic((TenantData)data);
        }

        public static void HideMosaic(IRuningData data)
        {
            HideMosaic((TenantData)data);
        }

        public static void ShowMosaic(TenantData td)
        {
            var tv = td.E.Get<CTenantView>();
            UnityEngine.Debug.Log("TenantMosaic.ShowMosaic " + "tdId " + td.Id + " true ");
            // type is 1 for the bathtub states and 0 for the WC states. It also stays 0 when
            // neither kind of state is on the entity.
            int type = 0;
            if (td.E.Has<CTenantWCDown>() || td.E.Has<CTenantWCing>() || td.E.Has<CTenantWCUp>())
            {
                type = 0;
            }
            else if (td.E.Has<CTenantBathtubDown>() || td.E.Has<CTenantBathtubing>() || td.E.Has<CTenantBathtubUp>())
            {
                type = 1;
            }

            Singleton<SignalManager>.Instance.ShowMosaic.Dispatch(td, type, true);
        }

        public static void HideMosaic(TenantData td)
        {
            UnityEngine.Debug.Log("TenantMosaic.HideMosaic " + "tdId " + td.Id + " false ");

            // Hiding always sends type -1 with false, whatever state is ending.
            Singleton<SignalManager>.Instance.ShowMosaic.Dispatch(td, -1, false);
        }
    }

}
