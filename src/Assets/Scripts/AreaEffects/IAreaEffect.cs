/*
 * Contract for area effects such as rain or healing. An effect is placed at a world position,
 * reports the agents, resources and affectors it affects, and raises an event carrying itself when
 * destroyed.
 */
using System;
using System.Collections.Generic;
using Superstition.Agents;
using Superstition.GameResources;
using Superstition.Scripts.GameAffectors;
using UnityEngine;

namespace Superstition.AreaEffects
{
    public enum EffectType
    {
        Rain,
        Heal,
    }
    
    public interface IAreaEffect
    {
        event Action<IAreaEffect> EffectDestroyedEvent;
        EffectType EffectType { get; }

        void PlaceEffect(Vector3 position);
        IList<IAgentState> GetAllAffectedAgents();
        IList<BaseResource> GetAllAffectedResources();
        IList<AbstractGameAffector> GetAllAffectedAffectors();
    }
}
