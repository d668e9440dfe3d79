/*
 * Drives the CTenantBathtubUp state. Start runs the base Start and then the component's own Start,
 * and then shows the mosaic. Update only forwards to the component. Remove hides the mosaic after
 * the base removal.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class TenantBathtubUpSystem : ComponentSystem<CTenantBathtubUp>
    {
        protected override void Start(CTenantBathtubUp data)
        {
            base.Start(data);
            data.Start(data);

            TenantMosaic.ShowMosaic(data.Data);
        }

        protected override void Update(CTenantBathtubUp data, float deltaTime)
        {
            data.Update(data, deltaTime);
        }

        protected override void Remove(CTenantBathtubUp data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);

        }
    }

}
