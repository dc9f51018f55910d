/*
 * State that walks the character to the targetPosition parameter and switches its state manager to
 * Idle on arrival.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Walks to the targetPosition parameter, then goes Idle.
/// </summary>
public class CharacterWalkState : MonoBehaviour, IState {
    private static Character character {
        get { return Character.finder.cached; }
    }

    public void OnEnter(Hashtable parameters) {
        character.walk.WalkTo((Vector3)parameters["targetPosition"], () => {
            character.ai.stateManager.ChangeState("Idle");
        });
    }

    public void OnExit() {
        // Leaving early aborts the walk, so the Idle change never fires after another state has
        // taken over.
        if (character.walk.isWalking) {
            character.walk.Abort();
        }
    }
}
