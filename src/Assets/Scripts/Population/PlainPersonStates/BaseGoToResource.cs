/*
 * Shared gathering state for a villager: on Enter it picks the closest full resource of type T and
 * walks to it, or reports failure and goes idle if none exists. While walking it reroutes if the
 * target is emptied by someone else. On arrival it reaps the resource and moves on to
 * GoBackToHouse carrying it, and subclasses choose which failure message to send.
 */
using Superstition.AI;
using Superstition.Core;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Population.PlainPersonStates {
  public abstract class BaseGoToResource<T> : IState<PlainPerson> where T : BaseResource {
    private T _target;

    /// <summary>
    /// Set only by the arrival handler; Exit uses it to tell an abandoned trip from a finished one.
    /// </summary>
    private bool _achievedGoal;

    public void Enter(PlainPerson owner) {
      ChooseClosestResource(owner);
    }

    private void ChooseClosestResource(PlainPerson owner) {
      _target = GameResourceManager.Instance.GetClosestFilteredInstance<T>(
        owner.transform, (resource => resource.IsFull));
      if (_target == null) {
        SendCannotGoMessage(owner);
        owner.StateMachine.ChangeState(new IdleState());
        return;
      }
      owner.SetDestination(_target.transform);
      // Subscribed only when a target was found, so the idle fallback leaves no handler behind.
      owner.ReachedDestination += OwnerReachedDestination;
    }

    public void Exit(PlainPerson owner) {
      if (!_achievedGoal) {
        SendCannotGoMessage(owner);
      }
      // Unsubscribing before ClearDestination matters, because clearing raises ReachedDestination
      // and would otherwise reap the target.
      owner.ReachedDestination -= OwnerReachedDestination;
      owner.ClearDestination();
    }

    public void Execute(PlainPerson owner) {
      if (!owner.IsMoving) {
        return;
      }

        if (!_target.IsFull) {
        Debug.Log("OH NO My target is not full! REROUTING");
        // Removed first because ChooseClosestResource subscribes again, which avoids a double
        // handler.
        owner.ReachedDestination -= OwnerReachedDestination;
        ChooseClosestResource(owner);
      }
    }

    private void OwnerReachedDestination(PlainPerson source, Transform targetObject) {
      // Unsubscribed before reacting, so a later ClearDestination from the state change cannot
      // call this handler again.
      source.ReachedDestination -= OwnerReachedDestination;

      _achievedGoal = true;

      // Stays null if the target lacks a BaseResource, and GoBackToHouse then treats the villager
      // as carrying nothing.
      Transform from = null;
      var resource = targetObject.GetComponent<BaseResource>();
      if (resource != null) {
        resource.Reap();
        from = resource.transform;
      }

      source.StateMachine.ChangeState(new GoBackToHouse(from));
    }

    public bool OnMessage(PlainPerson owner, Message message) {
      return false;
    }

    protected abstract void SendCannotGoMessage(PlainPerson owner);
  }
}
