/*
 * Empty component type that Entity uses as the type argument for template adds.
 */
namespace Tiny.SimpleECS
{
    public class EntityCom : ComponentData<EntityCom>
    {

    }
}
