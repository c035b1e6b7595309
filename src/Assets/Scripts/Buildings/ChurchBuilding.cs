/*
 * Registers each church under the ChurchBuilding key in BuildingManager when it starts.
 */
using Superstition.Core;

namespace Superstition.Buildings
{
    public class ChurchBuilding : BaseBuilding
    {

        public void Start()
        {
            BuildingManager.Instance.RegisterTypeInstance(this);
        }
    }
}
