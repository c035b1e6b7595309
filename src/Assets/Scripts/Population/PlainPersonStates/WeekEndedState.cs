/*
 * End-of-week state: the villager walks to the closest church and reports leaving and arriving to
 * EndOfWeekManager.
 */
using Superstition.AI;
using Superstition.Core;

namespace Superstition.Population.PlainPersonStates {
  public class WeekEndedState : IState<PlainPerson> {
    public void Enter(PlainPerson owner) {
      // A null filter accepts any church, so only distance decides.
      var church = Buildings.BuildingManager.Instance.GetClosestFilteredInstance<Buildings.ChurchBuilding>(owner.transform,
        null);
      EndOfWeekManager.Instance.PersonGoing(owner);

      // Subscribed before SetDestination so the arrival is reported.
      owner.ReachedDestination += OwnerOnReachedDestination;
      owner.SetDestination(church.transform);
    }

    private void OwnerOnReachedDestination(PlainPerson plainPerson, UnityEngine.Transform transform) {
      plainPerson.ReachedDestination -= OwnerOnReachedDestination;
      EndOfWeekManager.Instance.PersonReached(plainPerson);
    }

    public void Exit(PlainPerson owner) {
      // Unsubscribing before ClearDestination stops a cleared walk from being reported as reaching
      // the church.
      owner.ReachedDestination -= OwnerOnReachedDestination;
      owner.ClearDestination();
    }

    public void Execute(PlainPerson owner) {
    }

    public bool OnMessage(PlainPerson owner, Message message) {
      // Returns true for every message, so a week event reports them all as handled.
      return true;
    }
  }
}
