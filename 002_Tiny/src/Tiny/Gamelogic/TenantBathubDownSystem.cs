/*
 * Drives the CTenantBathtubDown state. The mosaic is shown once the base and component Start have
 * both run, and it is hidden after the base removal. Update runs the base Update and then the
 * component's own Update.
 */
using Tiny.SimpleECS;

namespace Tiny.Gamelogic
{
    public class TenantBathubDownSystem : ComponentSystem<CTenantBathtubDown>
    {
        protected override void Start(CTenantBathtubDown data)
        {
            base.Start(data);
            data.Start(data);
            TenantMosaic.ShowMosaic(data.Data);
        }

        protected override void Update(CTenantBathtubDown data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }

        protected override void Remove(CTenantBathtubDown data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);
        }
    }

}
