using UnityEngine;

/// <summary>
/// The floor the character stands on; 0 is the ground.
/// </summary>
public class CharacterFloorLocation : MonoBehaviour {
    public int current;
}
