using UnityEngine;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// Pet state that plays Idle and, after 3 to 8 seconds on floor 0, moves on to a random one of
/// NextStates.
/// </summary>
public class CharacterIdleState : MonoBehaviour, IState
{
    static readonly string[] NextStates = { "Walk", "GoSwing", "Entangled" };

    private static Character character { get { return Character.finder.cached; } }

    EventScheduler _scheduler;

    public void OnEnter(Hashtable parameters)
    {
        character.animator.PlayAnimation("Idle");

        _scheduler.ScheduleEvent(() =>
        {
            if (character.GetComponent<CharacterFloorLocation>().current == 0)
            {
                // Each state reads only its own parameter.
                character.ai.stateManager.ChangeState(NextStates[Random.Range(0, NextStates.Length)], new Hashtable
                {
                    { "targetPosition", MovableArea.finder.cached.GetRandomPoint() },
                    { "targetFloor", 1 },
                });
            }
        }, Random.Range(3f, 8f));
    }

    public void OnExit()
    {
        _scheduler.CancelAllEvents();
    }

    void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
}
