/*
 * Walks the character to the basket at double speed while basket touches are locked and a walk
 * sound plays, then switches to Eat when the walk ends. OnExit stops an unfinished walk, restores
 * speed 1, unlocks touches and destroys the sound.
 */
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class CharacterGoBasketState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }
    private static Swing swing { get { return Swing.finder.cached; } }

    private Vector3 _basketPoint;

    private GameObject _sound;

    public void OnEnter(Hashtable parameters)
    {
        Basket.finder.cached.touchLocker.Lock(this);

        character.walk.timeScale = 2;
        character.walk.WalkTo(_basketPoint, OnCharacterStop);
        _sound = (GameObject)Instantiate(Resources.Load("SE/Walk Sound", typeof(GameObject)));
    }

    public void OnExit()
    {
        if (character.walk.isWalking)
        {
            character.walk.Abort();
        }
        character.walk.timeScale = 1;

        Basket.finder.cached.touchLocker.Unlock(this);
        Destroy(_sound);
    }

    void Awake()
    {
        // The basket position is read once, so later moves of the basket are not followed.
        _basketPoint = GameObject.FindGameObjectWithTag("Basket").transform.position;
    }

    void OnCharacterStop()
    {
        character.ai.stateManager.ChangeState("Eat");
    }
}
