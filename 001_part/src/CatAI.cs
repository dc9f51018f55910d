/*
 * Turns input and basket events into cat state changes through a StateManager instantiated from a
 * resource and parented under the cat. A press squashes the cat, and the release delights or
 * touches it. Touches on the movable area make it walk there or jump back to floor 0, and any
 * basket state change starts Eat. Busy states such as Jump block these transitions. Handlers on
 * the movable area and basket are added in Start and removed in OnDestroy, so both objects must
 * still exist then.
 */
using System;
using System.Collections;
using UnityEngine;

public class CatAI : MonoBehaviour, ICharacterAI {
  private Character _character;
  private CharacterFloorLocation _floorLocation;
  private StateManager _stateManager;
  private EventScheduler _scheduler;
  private LonelyTimer _lonelyTimer;
  /// <summary>
  /// Set on entering Walk and cleared after the next Touched, so only the first touch after a walk
  /// passes pp as true.
  /// </summary>
  private bool _touchPP;

  public StateManager stateManager {
    get { return _stateManager; }
  }

  private static Vector3 GetRandomPoint(Bounds bounds) {
    return new Vector3(UnityEngine.Random.Range(bounds.min.x, bounds.max.x), UnityEngine.Random.Range(bounds.min.y, bounds.max.y), 0);
  }

  private void Awake() {
    _character = GetComponent<Character>();
    // The cat starts at a random point of the full movable area, not the inset bounds the basket
    // uses.
    _character.transform.position = GetRandomPoint(MovableArea.finder.cached.bounds);
    _floorLocation = _character.GetComponent<CharacterFloorLocation>();
    _stateManager = (StateManager) Instantiate(Resources.Load("Nyanko App/Cat States", typeof(StateManager)));
    _stateManager.transform.parent = transform;
    _stateManager.transform.localScale = Vector3.one;
    _stateManager.stateChanged += OnStateChanged;
    _scheduler = gameObject.AddComponent<EventScheduler>();
    _lonelyTimer = _stateManager.GetComponent<LonelyTimer>();
  }

  private void Start() {
    _character.animator.character = CharacterManager.finder.cached.current;
    _stateManager.ChangeState("Idle");
    MovableArea.finder.cached.touchDetector.touched += OnMovableAreaTouched;
    Basket.finder.cached.stateChanged += OnBallStateChanged;
  }

  private void OnDestroy() {
    MovableArea.finder.cached.touchDetector.touched -= OnMovableAreaTouched;
    Basket.finder.cached.stateChanged -= OnBallStateChanged;
  }

  private void OnStateChanged(object sender, StateChangedEventArgs e) {
    // The lonely timer restarts on entering any state except these four, so idling, walking,
    // squashing or being lonely never resets it.
    if ( e.to != "Idle" && e.to != "Walk" && e.to != "Lonely" && e.to != "Squash" ) {
      _lonelyTimer.Restart();
    }
    if ( e.to == "Walk" ) {
      _touchPP = true;
    }
  }

  private void OnPress(bool pressed) {
    if ( _stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "GoSwing" || _stateManager.currentStateName == "Swing" || _stateManager.currentStateName == "Entangled" )
      return;

    if ( pressed )
      _stateManager.ChangeState("Squash");
    else if ( _lonelyTimer.isLonely ){
      _stateManager.ChangeState("Delighted");
    }else {
      _stateManager.ChangeState("Touched", new Hashtable(){{"pp", _touchPP}});
      _touchPP = false;
    }
  }

  private void OnMovableAreaTouched(object sender, MovableAreaTouchedEventArgs e) {
    if ( _stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Entangled" )
      return;

    // Off floor 0 the cat first jumps down to floor 0, and the touched position is not used in
    // that case.
    if ( _floorLocation.current == 0 ) {
      _stateManager.ChangeState("Walk", new Hashtable() {
        { "targetPosition", e.targetPosition },
      });
    }else {
      _stateManager.ChangeState("Jump", new Hashtable() {
        { "targetFloor", 0 },
      });
    }
  }
  
  private void OnBallStateChanged(object sender, EventArgs e) {
    if ( _stateManager.currentStateName == "Jump" || _stateManager.currentStateName == "Tower" )
      return;
    _stateManager.ChangeState("Eat");
  }
}
