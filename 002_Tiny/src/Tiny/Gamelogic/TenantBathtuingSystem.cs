/*
 * Drives the CTenantBathtubing state. Start runs the base Start and then the component's Start,
 * and then shows the mosaic. Update runs the base Update and then the component's Update. Remove
 * runs the base removal and then hides the mosaic.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;
    public class TenantBathtuingSystem : ComponentSystem<CTenantBathtubing>
    {
        protected override void Start(CTenantBathtubing data)
        {
            base.Start(data);
            data.Start(data);
            TenantMosaic.ShowMosaic(data.Data);
        }

        protected override void Update(CTenantBathtubing data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }

        protected override void Remove(CTenantBathtubing data)
        {
            base.Remove(data);
            TenantMosaic.HideMosaic(data.Data);
        }
    }

}
