/*
 * Building registry that inherits its singleton Instance and its type-keyed lookups from
 * BaseTypeManager.
 */
using Superstition.Core;

namespace Superstition.Buildings
{
    public class BuildingManager : BaseTypeManager<BaseBuilding, BuildingManager>
    {
    } 
}
