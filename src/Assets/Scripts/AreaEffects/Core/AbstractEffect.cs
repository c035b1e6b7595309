/*
 * Base for placed area effects. Each query method runs a fresh Physics.OverlapSphere of
 * _effectRadius around the current position and keeps the colliders whose GameObject carries the
 * requested component, whether agents, resources or game affectors. Destroying the effect raises
 * EffectDestroyedEvent with itself, and selecting it in the editor draws the radius as a yellow
 * wire sphere.
 */
using System;
using System.Collections.Generic;
using Superstition.Agents;
using Superstition.GameResources;
using Superstition.Scripts.GameAffectors;
using UnityEngine;

namespace Superstition.AreaEffects
{
    public abstract class AbstractEffect : MonoBehaviour, IAreaEffect
    {
        [SerializeField] private EffectType _effectType;
        [SerializeField] private float _effectRadius;

        /// <summary>
        /// Lifetime in seconds, used by subclasses such as HealEffect and RainEffect that schedule
        /// their own destruction.
        /// </summary>
        [SerializeField]
        protected float EffectTime = 1f;

        public event Action<IAreaEffect> EffectDestroyedEvent;

        public EffectType EffectType
        {
            get { return _effectType; }
        }

        /// <summary>
        /// Only moves the transform; place the effect before querying, because the overlap tests
        /// read transform.position when they are called.
        /// </summary>
        public void PlaceEffect(Vector3 position)
        {
            transform.position = position;
        }

        public IList<IAgentState> GetAllAffectedAgents()
        {
            // Results reflect the colliders in range at this moment; an agent with several
            // colliders in range is added once per collider.
            var cols = Physics.OverlapSphere(transform.position, _effectRadius);
            var list = new List<IAgentState>();
            foreach (var collider in cols)
            {
                var state = collider.GetComponent<IAgentState>();
                if (state != null)
                {
                    list.Add(state);
                }
            }
            return list;
        }

        public IList<BaseResource> GetAllAffectedResources()
        {
            var cols = Physics.OverlapSphere(transform.position, _effectRadius);
            var list = new List<BaseResource>();
            foreach (var collider in cols)
            {
                var resource = collider.GetComponent<BaseResource>();
                if (resource != null)
                {
                    list.Add(resource);
                }
            }
            return list;
        }

        public IList<AbstractGameAffector> GetAllAffectedAffectors()
        {
            var cols = Physics.OverlapSphere(transform.position, _effectRadius);
            var list = new List<AbstractGameAffector>();
            foreach (var collider in cols)
            {
                var affector = collider.GetComponent<AbstractGameAffector>();
                if (affector != null)
                {
                    list.Add(affector);
                }
            }
            return list;
        }


        /// <summary>
        /// Virtual so subclasses can add cleanup; an override must call the base to keep the event
        /// firing.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (EffectDestroyedEvent != null)
            {
                EffectDestroyedEvent(this);
            }
        }

        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, _effectRadius);
        }
    }
}
