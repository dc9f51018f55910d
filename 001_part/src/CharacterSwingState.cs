using UnityEngine;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// Pet state on the swing: plays Swing until a touch on the area jumps it down.
/// </summary>
public class CharacterSwingState : MonoBehaviour, IState
{
    public void OnEnter(Hashtable parameters)
    {
        Character.finder.cached.animator.PlayAnimation("Swing");
    }

    public void OnExit()
    {
    }
}
