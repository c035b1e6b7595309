/*
 * A villager agent that moves with a NavMeshAgent and owns a StateMachine whose states learn about
 * arrival through the ReachedDestination event. The event is raised by ClearDestination, which
 * Update calls once the villager is within the close threshold of its goal. Three mood flags and a
 * clamped faith value feed the VillagerUI, and happiness is derived from the flags. State changes
 * choose the animation clip, and a Transform destination is turned into a point on that object's
 * obstacle sphere.
 */
using System;
using Superstition.AI;
using Superstition.Agents;
using Superstition.Core;
using Superstition.GameResources;
using Superstition.Population.PlainPersonStates;
using Superstition.Scripts.UI;
using UnityEngine;

namespace Superstition.Population {
  public class PlainPerson : AIAgent, IAgentState {
    [SerializeField]
    private float _movementSpeed;

    [SerializeField]
    private float _closeThreshold;

    [SerializeField]
    private float _maxFaith = 10.0f;

    /// <summary>
    /// Mirrors Faith for the inspector; only the Faith setter writes it.
    /// </summary>
    [SerializeField]
    private float _currentFaith = 10.0f;

    /// <summary>
    /// Name of the current state's type, refreshed in Update only while moving.
    /// </summary>
    [SerializeField]
    private string _state;

    [SerializeField]
    private VillagerUI _villagerUi;

    public event Action<PlainPerson, Transform> ReachedDestination;

    /// <summary>
    /// Vector3.zero means no destination, which is what ClearDestination stores and the gizmo
    /// checks for.
    /// </summary>
    private Vector3 _destination;
    /// <summary>
    /// The object walked to, handed to ReachedDestination listeners on arrival.
    /// </summary>
    private Transform _destinationResource;

    private bool _isMoving;
    private Vector3 _direction;

    private StateMachine<PlainPerson> _myStateMachine;

    private NavMeshAgent _navMeshAgent;

    private Animator _animator;

    public StateMachine<PlainPerson> StateMachine {
      get { return _myStateMachine; }
    }

    private float _faith;
    private bool _isHungry;
    private bool _isSick;
    private bool _isSad;

    public bool IsHungry {
      get { return _isHungry; }
      set {
        _isHungry = value;
        _villagerUi.SetHungry(_isHungry);
        SetHappyUI();
      }
    }

    public bool IsSick {
      get { return _isSick; }
      set {
        _isSick = value;
        _villagerUi.SetSick(_isSick);
        SetHappyUI();
      }
    }

    public bool IsSad {
      get { return _isSad; }
      set {
        _isSad = value;
        _villagerUi.SetSad(_isSad);
        SetHappyUI();
      }
    }

    /// <summary>
    /// Happy only when none of the three flags is set, so each flag setter calls this to keep the
    /// happy icon in step.
    /// </summary>
    private void SetHappyUI() {
      var isHappy = !_isSad && !_isHungry && !_isSick;
      _villagerUi.SetHappy(isHappy);
    }

    public float Faith {
      get { return _faith; }
      set {
        // Clamped to 0.._maxFaith; with a max of 10, setting 12 stores 10 and setting -3 stores 0.
        var newValue = Mathf.Clamp(value, 0, _maxFaith);
        _faith = newValue;
        _currentFaith = newValue;
      }
    }

    public bool IsMoving {
      get { return _isMoving; }
    }

    public int ConnectedToHouseId { get; private set; }
    public bool IsIdle { get; set; }
    public bool IsInRain { get; set; }

    public void Start() {
      Faith = _maxFaith;
      _navMeshAgent = GetComponent<NavMeshAgent>();
      _animator = GetComponent<Animator>();
      AgentSubManager.Instance.AddAgent(this);
      // _myStateMachine is read here, so it has to be created through CreateStateMachine before
      // Start runs.
      _myStateMachine.SetGlobalState(new PlainPersonGlobalState());
      _villagerUi.SetHappy(true);
      _villagerUi.SetHungry(false);
      _villagerUi.SetSad(false);
      _villagerUi.SetSick(false);
    }

    protected override IStateMachine CreateStateMachine() {
      _myStateMachine = new StateMachine<PlainPerson>(this);
      // Removing before adding keeps at most one subscription of the handler.
      _myStateMachine.ChangeStateEvent -= MyStateMachineOnChangeStateEvent;
      _myStateMachine.ChangeStateEvent += MyStateMachineOnChangeStateEvent;

      return _myStateMachine;
    }

    private void MyStateMachineOnChangeStateEvent(IState<PlainPerson> state) {
      var type = state.GetType();
      // Exact type comparison, so subclasses of these states get no clip; states not listed keep
      // whatever clip is playing.
      if (type == typeof(IdleState)) {
        _animator.Play("Idle");
      } else if (type == typeof(GoToGrain) || type == typeof(GoToWood) || type == typeof(GoBackToHouse)) {
        _animator.Play("Walk");
      }
    }

    public void SetDestination(Vector3 target) {
      _destination = target;
      _navMeshAgent.Resume();
      _navMeshAgent.SetDestination(target);
      _isMoving = true;
    }

    /// <summary>
    /// The target must carry an ISphereObstacle component, since its SphereSize is read without a
    /// check.
    /// </summary>
    public void SetDestination(Transform target) {
      _destinationResource = target;
      var sphereObstacle = target.GetComponent<ISphereObstacle>();
      // Point on the target's sphere facing the villager: target at (0,0,0), villager at (10,0,0),
      // SphereSize 2 gives (2,0,0).
      var closestPoint = target.position + (transform.position - target.position).normalized*sphereObstacle.SphereSize;
      SetDestination(closestPoint);
    }

    protected override void Update() {
      base.Update();
      // Arrival, the state name and the faith bar are updated only while moving.
      if (!_isMoving) {
        return;
      }

      if (AtEndOfPath()) {
        ClearDestination();
      }

      _state = StateMachine.CurrentState.GetType().Name;
      // Faith as a 0..1 fraction, e.g. 5 of 10 gives 0.5.
      _villagerUi.SetFaith(Faith / _maxFaith);
    }

    private bool AtEndOfPath() {
      return (transform.position - _destination).magnitude <= _closeThreshold;
    }

    public void ClearDestination() {
      _isMoving = false;
      _destination = Vector3.zero;
      // Captured before nulling so the arrival event still receives the target.
      var destination = _destinationResource;
      _destinationResource = null;
      _navMeshAgent.Stop();
      // Raised on every clear, including clears made from a state's Exit, so states unsubscribe
      // before calling this.
      OnReachedDestination(destination);
    }

    public void ConnectToBuilding(int houseId) {
      ConnectedToHouseId = houseId;
    }

    protected virtual void OnReachedDestination(Transform destination) {
      var handler = ReachedDestination;
      if (handler != null) handler(this, destination);
    }

    public void OnDrawGizmos() {
      Gizmos.color = Color.red;
      if (_destination != Vector3.zero) {
        Gizmos.DrawSphere(_destination, 5.0f);
      }
    }

    /// <summary>
    /// Stops the agent without touching _isMoving, so arrival is still checked and Resume continues
    /// the same path.
    /// </summary>
    public void Pause() {
      _navMeshAgent.Stop();
    }

    public void Resume() {
      _navMeshAgent.Resume();
    }
  }
}
