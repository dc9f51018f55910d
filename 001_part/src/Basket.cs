/*
 * Drives the basket the cat eats from. Its apple sprite and collider follow the stored wool count,
 * and a press sends the character to the basket. iTween tweens move or bounce it while spinning
 * the sprite. Each move first stops any running tween, then starts the new one through an
 * EventScheduler whose clock is the frame counter. When a bounce finishes, the state becomes
 * Stationary and stateChanged fires, which CatAI turns into eating. FadeOut ends interaction by
 * disabling the collider.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class Basket : MonoBehaviour {
  public static readonly ComponentFinderWithTag<Basket> finder = new ComponentFinderWithTag<Basket>("Basket");
  public event EventHandler stateChanged;

  public UISprite sprite;
  public UISprite appleSprite;
  public Collider ballCollider;

  public Transform leftCatLocator;
  public Transform rightCatLocator;

  public Squasher squasher;
  public TweenColor fadeOut;
    
  private Transform _cachedTransform;
  private EventScheduler _scheduler;
  private BounceCurve _curve;
  private BallState _state;

  public BallState state { get { return _state; } }

  public Locker touchLocker { get { return _touchLocker; } }
  /// <summary>
  /// While locked, OnPress ignores presses; the eat state locks it with itself as key for as long
  /// as it runs.
  /// </summary>
  private Locker _touchLocker = new Locker();

  private static Character character {
    get { return Character.finder.cached; }
  }

  protected virtual void OnStateChanged(EventArgs e) {
    var handler = stateChanged;
    if ( handler != null )
      handler(this, e);
  }

  /// <summary>
  /// Expand with negative amounts shrinks the movable area, taking 0.05 off each x side and 0.1 off
  /// each y side.
  /// </summary>
  private static Bounds ballMovableBounds {
    get {
      var ballBounds = MovableArea.finder.cached.bounds;
      ballBounds.Expand(new Vector3(-0.1f, -0.2f, 0));
      return ballBounds;
    }
  }

  public void SlowMove(int xDirection) {
    // Only the direction is kept, so any positive value steps right and any negative value steps
    // left; Mathf.Sign(0) is 1, so zero also steps right.
    xDirection = (int)Mathf.Sign(xDirection);

    var targetPosition = _cachedTransform.position + new Vector3(0.3f * xDirection, 0, 0);
    // The 0.3 step is clamped to the inset bounds: from x 1.0 with max x 1.2, a right step gives
    // 1.3, which is clamped to 1.2.
    targetPosition.x = Mathf.Clamp(targetPosition.x, ballMovableBounds.min.x, ballMovableBounds.max.x);
    // Stopping first keeps an old tween from fighting the new one; the target is also passed to
    // each update so the spin direction can be derived per frame.
    iTween.Stop(gameObject);
    _scheduler.ScheduleEvent(() => {
      iTween.MoveTo(gameObject, new Hashtable() {
        {"name", "move"},
        {"position", targetPosition},
        {"time", 2f}, 
        {"onupdate", "OnMoveSlowlyUpdate"}, 
        {"onupdateparams", targetPosition}, 
        {"easetype", iTween.EaseType.linear}, 
      });
    }, 1f);
  }

  public void Stop() {
    iTween.Stop(gameObject);
  }
  
  public void FadeOut() {
    // The collider goes off first so the basket can't be pressed while fading; the tween is
    // rewound so it replays from its start even if it ran before.
    ballCollider.enabled = false;
    fadeOut.enabled = true;
    fadeOut.ResetToBeginning();
    fadeOut.PlayForward();
  }

  public void UpdateAppleSprite(int count) {
    // Each sprite covers ten wool: 37 gives apple_4, 100 or more gives apple_11, and zero or
    // negative counts give apple_1.
    if ( count < 10 ) {
      appleSprite.spriteName = "apple_1";
    }
    else if ( count < 20 ) {
      appleSprite.spriteName = "apple_2";
    }
    else if ( count < 30 ) {
      appleSprite.spriteName = "apple_3";
    }
    else if ( count < 40 ) {
      appleSprite.spriteName = "apple_4";
    }
    else if ( count < 50 ) {
      appleSprite.spriteName = "apple_5";
    }
    else if ( count < 60 ) {
      appleSprite.spriteName = "apple_6";
    }
    else if ( count < 70 ) {
      appleSprite.spriteName = "apple_7";
    }
    else if ( count < 80 ) {
      appleSprite.spriteName = "apple_8";
    }
    else if ( count < 90 ) {
      appleSprite.spriteName = "apple_9";
    }
    else if ( count < 100 ) {
      appleSprite.spriteName = "apple_10";
    }
    else {
      appleSprite.spriteName = "apple_11";
    }
  }
  
  private static Vector3 GetRandomPoint(Bounds bounds) {
    return new Vector3(UnityEngine.Random.Range(bounds.min.x, bounds.max.x), UnityEngine.Random.Range(bounds.min.y, bounds.max.y), 0);
  }

  private void Awake() {
    _cachedTransform = transform;
    _scheduler = gameObject.AddComponent<EventScheduler>();
    // The scheduler's clock is the frame counter, so the delays of 1 passed below are measured in
    // frames, not seconds.
    _scheduler.time = () => Time.frameCount;
  }

  private void Start() {
    var cachedWool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
    // With no wool the basket shows no apple and its collider is off, so it can't be pressed.
    if ( cachedWool.count > 0 ) {
      appleSprite.enabled = true;
      ballCollider.enabled = true;
      UpdateAppleSprite(cachedWool.count);
    }else {
      appleSprite.enabled = false;
      ballCollider.enabled = false;
    }
  }

  private void ChangeState(BallState state) {
    _state = state;
    OnStateChanged(EventArgs.Empty);
  }

  private void OnPress(bool pressed) {
    if ( _touchLocker.isLocked )
      return;

    if ( pressed ) {
      character.ai.stateManager.ChangeState("GoBasket");
      // The effect is destroyed after its audio clip's length, so the Touch Effect prefab must
      // carry an AudioSource with a clip.
      var effect = (GameObject) Instantiate(Resources.Load("Touch Effect"));
      effect.transform.parent = UIRoot.list[0].transform;
      effect.transform.position = transform.position;
      Destroy(effect, effect.audio.clip.length);
    }
  }

  private void Bounce() {
    // The curve runs from the current spot to a random point in the inset bounds; t runs from 0 to
    // 1 over one second into OnCurveUpdate, and completion sets Stationary.
    _curve = new BounceCurve(_cachedTransform.position, GetRandomPoint(ballMovableBounds), 0.2f, 2, 0.15f);
    iTween.Stop(gameObject);
    _scheduler.ScheduleEvent(() => {
      iTween.ValueTo(gameObject, new Hashtable() {
        {"name", "bounce"}, 
        {"from", 0f}, 
        {"to", 1f}, 
        {"time", 1f}, 
        {"easetype", iTween.EaseType.linear}, 
        {"onupdate", "OnCurveUpdate"},
        {"oncomplete", "OnCurveComplete"}, 
      });
    }, 1f);
  }

  private void OnMoveSlowlyUpdate(Vector3 targetPosition) {
    float deltaAngle = 180.0f; 
    // Spins 180 degrees per second, by a negative angle while the target is right of or level with
    // the basket, and by a positive one otherwise.
    if ( targetPosition.x >= _cachedTransform.position.x ) {
      deltaAngle *= -1;
    }
    sprite.transform.rotation *= Quaternion.AngleAxis(deltaAngle * Time.deltaTime, Vector3.forward);
  }
  
  private void OnCurveUpdate(float t) {
    _cachedTransform.position = _curve.Evaluate(t);
    float deltaAngle = 720.0f;
    // The spin slows as the bounce goes on: 720 degrees per second for the first third of t, 360
    // for the second and 180 for the last, negated when the curve ends right of its start.
    if ( t >= 1.0f / 3 ) {
      deltaAngle *= 0.5f;
    }
    if ( t >= 2.0f / 3 ) {
      deltaAngle *= 0.5f;
    }
    if ( _curve.endPoint.x > _curve.startPoint.x ) {
      deltaAngle *= -1;
    }
    sprite.transform.rotation *= Quaternion.AngleAxis(deltaAngle * Time.deltaTime, Vector3.forward);
  }

  /// <summary>
  /// Raising stateChanged here is what makes CatAI switch the cat to Eat.
  /// </summary>
  private void OnCurveComplete() {
    ChangeState(BallState.Stationary);
  }
}
