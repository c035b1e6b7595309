/*
 * Global state that routes game messages into state changes: week events for everyone, and house
 * needs only for villagers of that house. Entering it puts the villager into IdleState.
 */
using Superstition.AI;
using Superstition.Core;

namespace Superstition.Population.PlainPersonStates {
  public class PlainPersonGlobalState : IState<PlainPerson> {
    public void Enter(PlainPerson owner) {
      owner.StateMachine.ChangeState(new IdleState());
    }

    public void Exit(PlainPerson owner) {}

    public void Execute(PlainPerson owner) {}

    public bool OnMessage(PlainPerson owner, Message message) {
      var gameMessage = (GameMessagesType)message.MessageType;
      // Returns true when the message led to a state change, and false otherwise, including when a
      // matching request arrives while the villager is busy.
      switch (gameMessage) {
        case GameMessagesType.WeekPassed:
            owner.StateMachine.ChangeState(new WeekEndedState());
            return true;
        case GameMessagesType.WeekEventEnded:
            owner.StateMachine.ChangeState(new IdleState());
            return true;
        case GameMessagesType.HouseHungry:
            // House requests are ignored unless they come from this villager's own house.
            if(owner.ConnectedToHouseId != message.SenderId) {
               return false;
            }
            if (owner.IsIdle) {
              owner.StateMachine.ChangeState(new GoToGrain());
               // Hunger and cold requests are marked handled once one villager takes them, while
               // the fire case below leaves Handled untouched.
               message.Handled = true;
              return true;
             }
            break;
        case GameMessagesType.HouseCold:
            if (owner.ConnectedToHouseId != message.SenderId) {
                return false;
            } 
            if (owner.IsIdle) {
                owner.StateMachine.ChangeState(new GoToWood());
                message.Handled = true;
                return true;
            }
            break;
        case GameMessagesType.HouseIsOnFire:
            if(owner.ConnectedToHouseId != message.SenderId) {
              return false;
            }

            if (owner.IsIdle) {
              // A null source means walking home empty-handed, so GoBackToHouse will wait there
              // while the fire lasts.
              owner.StateMachine.ChangeState(new GoBackToHouse(null));
              return true;
            }
            break;
      }

      return false;
    }
  }
}
