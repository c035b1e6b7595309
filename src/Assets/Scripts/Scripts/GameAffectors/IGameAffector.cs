/*
 * Contract for placeable affectors such as fire. An affector reports the resources and houses it
 * affects and raises an event carrying itself when destroyed.
 */
using System;
using System.Collections.Generic;
using Superstition.Buildings;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Scripts.GameAffectors
{
    public enum AffectorType
    {
        Fire,
    }
    public interface IGameAffector
    {
        event Action<IGameAffector> AffectorDestroyedEvent;
        AffectorType AffectorType { get; }

        void PlaceAffector(Vector3 position);
        IList<BaseResource> GetAllAffectedResources();
        IList<HouseBuilding> GetAllHouses();
    }
}
