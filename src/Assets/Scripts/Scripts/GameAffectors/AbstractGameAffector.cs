/*
 * Base for timed area affectors such as fire. Start schedules destruction after AffectTime
 * seconds, and OnDestroy raises AffectorDestroyedEvent so listeners can undo the effect. The
 * radius is scaled when the affector is placed, and the overlap queries return the resources or
 * houses inside it.
 */
using System;
using System.Collections.Generic;
using Superstition.Buildings;
using Superstition.GameResources;
using UnityEngine;

namespace Superstition.Scripts.GameAffectors {
  public abstract class AbstractGameAffector : MonoBehaviour, IGameAffector {
    public abstract AffectorType AffectorType { get; }

    [SerializeField]
    protected float AffectTime = 1;

    [SerializeField]
    private float _affectRadius;

    public event Action<IGameAffector> AffectorDestroyedEvent;

    protected virtual void Start() {
      // Invoked by method name, so renaming DestroyThis breaks the timer without a compile error.
      Invoke("DestroyThis", AffectTime);
    }

    protected void DestroyThis() {
      Destroy(gameObject);
    }

    public void PlaceAffector(Vector3 position) {
      transform.position = position;
      // Multiplies the current radius, so each call scales again: radius 3 at scale 2 becomes 6,
      // then 12 on a second call.
      _affectRadius = _affectRadius * transform.localScale.x;
    }

    public IList<BaseResource> GetAllAffectedResources() {
      // Works per collider, so an object with several colliders in range is listed once for each
      // of them.
      var overlapSphere = Physics.OverlapSphere(transform.position, _affectRadius);

      var list = new List<BaseResource>();
      foreach (var overlap in overlapSphere) {
        var resource = overlap.GetComponent<BaseResource>();
        if (resource != null) {
          list.Add(resource);
        }
      }
      return list;
    }

    public IList<HouseBuilding> GetAllHouses() {
      var overlapSphere = Physics.OverlapSphere(transform.position, _affectRadius);
      var list = new List<HouseBuilding>();
      foreach (var overlap in overlapSphere) {
        var house = overlap.GetComponent<HouseBuilding>();
        if (house != null) {
          list.Add(house);
        }
      }
      return list;
    }

    protected virtual void OnDestroy() {
      // Raised once on destruction, whether that comes from the timer or from something else, such
      // as rain.
      if (AffectorDestroyedEvent != null) {
        AffectorDestroyedEvent(this);
      }
    }

    public void OnDrawGizmosSelected() {
      Gizmos.color = Color.yellow;
      Gizmos.DrawWireSphere(transform.position, _affectRadius);
    }
  }
}
