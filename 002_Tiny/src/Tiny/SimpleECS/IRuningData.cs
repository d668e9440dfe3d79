/*
 * The data an entity's components run on (passed to ComponentBase.Init and kept as Data).
 */
namespace Tiny.SimpleECS
{
    public interface IRuningData
    {
    }
}
