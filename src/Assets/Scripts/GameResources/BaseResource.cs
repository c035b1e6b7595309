/*
 * A gatherable resource that is either full or regrowing. Reap empties it and plays its sound, and
 * while it is empty Update counts seconds until it refills itself; subclasses register with a
 * manager on Start.
 */
using Superstition.Core;
using UnityEngine;

namespace Superstition.GameResources {
  public class BaseResource : MonoBehaviour, ISphereObstacle {
    [SerializeField]
    private float _replenishTime;

    [SerializeField]
    private float _sphereSize;

    [SerializeField]
    private bool _isFull = true;

    [SerializeField]
    private AudioSource _audioSource;

    public bool IsFull {
      get { return _isFull; }
    }

    private float _timer;
    
    protected void Start() {
      RegisterSelf();
    }

    protected virtual void RegisterSelf() {}

    public void SetFull() {
      _isFull = true;
      _timer = 0;
    }

    public void Reap() {
      _isFull = false;
      _audioSource.Play();
    }

    public void Update() {
      if (IsFull) {
        return;
      }

      // The timer only runs while empty and SetFull zeroes it, so each regrowth starts from zero;
      // with a replenish time of 5 it refills on the first frame past 5 seconds.
      _timer += Time.deltaTime;
      if (_timer > _replenishTime) {
        SetFull();
      }
    }

    public float SphereSize {
      get { return _sphereSize; }
    }

    public void OnDrawGizmosSelected() {
      Gizmos.color = Color.yellow;
      Gizmos.DrawWireSphere(transform.position, _sphereSize);
    }
  }
}
