/*
 * Shows the character tangled in yarn: entry locks basket touches, attaches a yarn sprite matching
 * the current basket item to the character's sprite, plays the entangled animation and schedules a
 * change to Idle after a delay of 2. Exit undoes each step and unlocks touches.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class CharacterEntangledState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }
    private static Basket basket { get { return Basket.finder.cached; } }

    EventScheduler _scheduler;

    GameObject _yarn;

    public void OnEnter(Hashtable parameters)
    {
        basket.touchLocker.Lock(this);

        _yarn = (GameObject)Instantiate(Resources.Load("Nyanko App/Entangled Yarn", typeof(GameObject)));
        _yarn.transform.parent = character.animator.spriteAnimator.Sprite.transform;
        _yarn.transform.localPosition = new Vector3(-15, 108, 0);
        _yarn.transform.localScale = Vector3.one;
        _yarn.GetComponentInChildren<UISprite>().spriteName = DataFinder.Cached<ICageItemsData>().Basket().current;

        character.animator.PlayAnimation("Entangled");

        _scheduler.ScheduleEvent(() =>
        {
            character.ai.stateManager.ChangeState("Idle");
        }, 2);
    }

    public void OnExit()
    {
        // Cancelling first stops the pending Idle change from firing after this state is left.
        _scheduler.CancelAllEvents();

        character.animator.PlayAnimation("Idle");
        Destroy(_yarn);

        basket.touchLocker.Unlock(this);
    }

    void Awake()
    {
        // The scheduler is created here, so it exists before OnEnter schedules anything.
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
}
