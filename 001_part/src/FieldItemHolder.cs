/*
 * Holds one field item; isEmpty is true when item is unset or destroyed.
 */
using UnityEngine;

public class FieldItemHolder : MonoBehaviour {
    public FieldItem item;
    public int relativeDepth;

    public bool isEmpty {
        get { return !item; }
    }
}
