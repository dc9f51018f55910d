using UnityEngine;

public class Swing : MonoBehaviour {
    public static readonly ComponentFinderWithTag<Swing> finder = new ComponentFinderWithTag<Swing>("Swing");

    public Transform floorPoint;
}
