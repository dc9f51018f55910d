using UnityEngine;

public class Squasher : MonoBehaviour {
}
