/*
 * Resting state: the villager marks itself idle and walks to its own house. IsIdle is the flag the
 * global state checks before giving out work.
 */
using Superstition.AI;
using Superstition.Buildings;
using Superstition.Core;
using UnityEngine;

namespace Superstition.Population.PlainPersonStates {
  public class IdleState : IState<PlainPerson> {
    public void Enter(PlainPerson owner) {
      owner.IsIdle = true;
      // Filters HouseBuildings to the one whose Id matches the connected house; if none matches,
      // house is null and the next line throws.
      var house = BuildingManager.Instance.GetClosestFilteredInstance<HouseBuilding>(owner.transform,
        building => (building.Id == owner.ConnectedToHouseId));

      // No ReachedDestination handler is attached, so arriving only stops movement and the
      // villager stays in this state.
      owner.SetDestination(house.transform);
    }

    public void Exit(PlainPerson owner) {
      // Clearing first stops the walk home before the next state sets its own destination.
      owner.ClearDestination();
      owner.IsIdle = false;
    }

    public void Execute(PlainPerson owner) {
      if (owner.IsMoving)
      {
        return;
      }
    }

    public bool OnMessage(PlainPerson owner, Message message) {
      return false;
    }
  }
}
