/*
 * Marks the data classes that stand for an entity in the world (tenants, way entities, monsters).
 */
namespace Tiny.SimpleECS
{
    public interface IEntityData
    {
    }
}
