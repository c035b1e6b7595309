/*
 * Walks a villager back to its connected house, optionally carrying what was reaped from the
 * resource it came from. On arrival the load is added to the house's stats, and the state then
 * hands over to firefighting or idling depending on whether the house burns. Every frame Execute
 * pauses a carrying villager while the house is on fire, resumes it otherwise, and sends an
 * empty-handed villager to idle unless there is a fire. Exit tells the house what was delivered.
 */
using System;
using Superstition.AI;
using Superstition.Buildings;
using Superstition.Core;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Population.PlainPersonStates {
  public class GoBackToHouse : IState<PlainPerson> {
    private Transform _from;
    // How much it adds to the house
    private const int FOOD_ADDITION = 1;
    private const int WOOD_ADDITION = 1;
    /// <summary>
    /// True only when the source has a BaseResource; a null source, as sent for a house fire, means
    /// walking home empty-handed.
    /// </summary>
    private bool _isCarrying;

    public GoBackToHouse(Transform from) {
      _from = from;
      if (from != null) {
        var resource = from.GetComponent<BaseResource>();
        if (resource != null) {
          _isCarrying = true;
        }
      }
    }

    public void Enter(PlainPerson owner) {
      // The house is looked up by the connected id and must be an AIAgent, otherwise entering
      // throws.
      var house = AgentManager.Instance.GetAgent(owner.ConnectedToHouseId) as AIAgent;
      if (house == null) {
        throw new InvalidOperationException("house is not agent");
      }
      // Subscribed before SetDestination so an arrival cannot be missed.
      owner.ReachedDestination += OwnerOnReachedDestination;
      owner.SetDestination(house.transform);
    }

    /// <summary>
    /// Taking object in place of Transform still matches the event, because delegate parameters
    /// accept a more general type.
    /// </summary>
    private void OwnerOnReachedDestination(PlainPerson plainPerson, object targetObject) {
      plainPerson.ReachedDestination -= OwnerOnReachedDestination;
      // Direct cast, so a connected agent that is not a HouseBuilding throws here.
      var house = (HouseBuilding)AgentManager.Instance.GetAgent(plainPerson.ConnectedToHouseId);
      if (_isCarrying) {
        AddResourceToHouse(house);
      }

      if (house.IsOnFire) {
        plainPerson.StateMachine.ChangeState(new PutOutFireOnHouse());
        return;
      }
      plainPerson.StateMachine.ChangeState(new IdleState());
    }

    private void AddResourceToHouse(HouseBuilding house) {
      // Grain adds food and trees add wood, one unit each; a source with both components would add
      // both.
      var grainField = _from.GetComponent<GrainField>();
      if (grainField != null && house != null) {
        house.BuildingStats.AddFood(FOOD_ADDITION);
      }
      var treeResource = _from.GetComponent<TreeResource>();
      if (treeResource != null && house != null) {
        house.BuildingStats.AddWood(WOOD_ADDITION);
      }
    }

    public void Exit(PlainPerson owner) {
      // The message is sent whenever the state exits while carrying, whether or not the house was
      // reached.
      if (_isCarrying) {
        var message = new Message {SenderId = owner.Id, ReceiverId = owner.ConnectedToHouseId};
        var grainField = _from.GetComponent<GrainField>();
        if (grainField != null) {
          message.MessageType = (byte)GameMessagesType.FoodReplenished;
        }
        var treeResource = _from.GetComponent<TreeResource>();
        if (treeResource != null) {
          message.MessageType = (byte)GameMessagesType.WoodReplenished;
        }
        MessageDispatcher.Instance.SendMessage(message);
      }
      _isCarrying = false;
      _from = null;
      // Unsubscribed before ClearDestination so clearing does not count as another arrival.
      owner.ReachedDestination -= OwnerOnReachedDestination;
      owner.ClearDestination();
    }

    public void Execute(PlainPerson owner) {
      var building = AgentManager.Instance.GetAgent(owner.ConnectedToHouseId) as HouseBuilding;
      if(building == null) {
        return;
      }

      // Fire and carrying: pause. Fire and empty-handed: keep walking home. No fire and carrying:
      // resume every frame. No fire and empty-handed: go idle at once.
      if (building.IsOnFire) {
        if (_isCarrying) {
          owner.Pause();
        } else {
          return;
        }
      } else if (_isCarrying) {
        owner.Resume();
      } else {
        // Not fire and not carrying
        owner.StateMachine.ChangeState(new IdleState());
      }

    }

    public bool OnMessage(PlainPerson owner, Message message) {
      return false;
    }

  }
}
