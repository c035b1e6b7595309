/*
 * Firefighting state that holds the villager until its house stops burning, then sends it to idle.
 */
using Superstition.AI;
using Superstition.Buildings;

namespace Superstition.Population.PlainPersonStates {
  public class PutOutFireOnHouse : IState<PlainPerson> {
    public void Enter(PlainPerson owner) {}

    public void Exit(PlainPerson owner) {}

    public void Execute(PlainPerson owner) {
      var building = AgentManager.Instance.GetAgent(owner.ConnectedToHouseId) as HouseBuilding;
      // A missing or non-house agent leaves the villager in this state.
      if (building == null) {
        return;
      }

      if (!building.IsOnFire) {
        owner.StateMachine.ChangeState(new IdleState());
      }
    }

    public bool OnMessage(PlainPerson owner, Message message) {
      // Returns true for every message, reporting each one as handled while fighting the fire.
      return true;
    }
  }
}
