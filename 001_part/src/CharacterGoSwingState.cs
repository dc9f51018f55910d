/*
 * Moves the character up to the swing or back down to floor 0. Points tagged JumpPoint are
 * gathered once, ordered by object name. For target floor 0 the character jumps straight to the
 * first point; otherwise it walks at triple speed to the nearest point, then jumps to the swing's
 * floor point. Landing stores the floor and switches to Idle or Swing.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class CharacterGoSwingState : MonoBehaviour, IState
{
    private static Character character { get { return Character.finder.cached; } }
    private static Swing swing { get { return Swing.finder.cached; } }

    private CharacterJump _jump;
    private CharacterFloorLocation _floorLocation;

    private Vector3[] _jumpPoints;

    private int _targetFloor;

    private GameObject _sound;

    public void OnEnter(Hashtable parameters)
    {
        // The parameters must hold targetFloor as a boxed int, or this cast throws.
        _targetFloor = (int)parameters["targetFloor"];

        if (_targetFloor == 0)
        {
            NextJump(0);
        }
        else
        {
            Vector3 nearestJumpPoint = NearestJumpPoint();

            character.walk.timeScale = 3;
            character.walk.WalkTo(nearestJumpPoint, OnCharacterStop);
            _sound = (GameObject)Instantiate(Resources.Load("SE/Walk Sound", typeof(GameObject)));
        }
    }

    public void OnExit()
    {
        if (character.walk.isWalking)
        {
            character.walk.Abort();
        }
        character.walk.timeScale = 1;

        if (_jump.isJumping)
        {
            _jump.Abort();
        }

        // The sound is never made for floor 0 and may already be destroyed on arrival; Unity
        // treats destroyed objects as null here.
        if (_sound != null)
        {
            Destroy(_sound);
        }
    }

    Vector3 NearestJumpPoint()
    {
        // Squared distances keep the order without square roots; Sort reorders the cloned points
        // with their keys, so distances 3 and 1 give keys 9 and 1 and the second point comes
        // first.
        var sortKeys = System.Array.ConvertAll(_jumpPoints, point => (character.transform.position - point).sqrMagnitude);

        // Cloning keeps _jumpPoints in name order, which NextJump needs for index 0.
        var sortValues = (Vector3[])_jumpPoints.Clone();
        System.Array.Sort(sortKeys, sortValues);

        return sortValues[0];
    }

    void Awake()
    {
        _jump = character.GetComponent<CharacterJump>();
        _floorLocation = character.GetComponent<CharacterFloorLocation>();

        _jumpPoints = GameObject.FindGameObjectsWithTag("JumpPoint")
            .OrderBy(go => go.name)
            .Select(go => go.transform.position)
            .ToArray();
    }

    void OnCharacterStop()
    {
        // NextJump only tells floor 0 from any other, so every nonzero floor lands on the swing's
        // floor point.
        NextJump(_floorLocation.current + 1);

        if (_sound != null)
        {
            Destroy(_sound);
        }
    }

    void NextJump(int floor)
    {
        Vector3 point = (floor == 0) ? _jumpPoints[0] : swing.floorPoint.position;

        character.flip.SetLeft();
        _jump.JumpTo(point, () =>
        {
            _floorLocation.current = floor;
            if (_targetFloor == 0)
            {
                character.ai.stateManager.ChangeState("Idle");
            }
            else
            {
                character.ai.stateManager.ChangeState("Swing");
            }
        });
    }
}
