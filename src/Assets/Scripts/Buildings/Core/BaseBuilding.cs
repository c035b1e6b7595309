/*
 * Building agent with a serialized sphere radius, exposed as SphereSize for ISphereObstacle;
 * selecting the building in the editor draws that radius as a yellow wire sphere.
 */
using Superstition.AI;
using Superstition.Core;
using UnityEngine;

namespace Superstition.Buildings
{
    public class BaseBuilding : AIAgent, ISphereObstacle
    {
        [SerializeField] protected float _sphereSize;

        public float SphereSize
        {
            get { return _sphereSize; }
        }

        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, _sphereSize);
        }
    }
}
