/*
 * The character's movable area is its collider's bounds, and GetRandomPoint picks a point inside
 * them. A separate detector raises touched on click, carrying UICamera's last world position.
 * Event args carry that point as a read-only targetPosition.
 */
using System;
using UnityEngine;

/// <summary>
/// Where the character may go: the bounds of its collider.
/// </summary>
public class MovableArea : MonoBehaviour {
    public static readonly ComponentFinderWithTag<MovableArea> finder = new ComponentFinderWithTag<MovableArea>("MovableArea");

    public MovableAreaTouchDetector touchDetector;

    public Bounds bounds {
        get { return GetComponent<Collider>().bounds; }
    }

    public Vector3 GetRandomPoint() {
        var b = bounds;
        // x and y are uniform within the bounds, and z is set to 0, so the point lies on the plane
        // whatever the collider's depth.
        return new Vector3(UnityEngine.Random.Range(b.min.x, b.max.x), UnityEngine.Random.Range(b.min.y, b.max.y), 0);
    }
}

public class MovableAreaTouchDetector : MonoBehaviour {
    public event EventHandler<MovableAreaTouchedEventArgs> touched;

    void OnClick() {
        if (touched != null) {
            touched(this, new MovableAreaTouchedEventArgs(UICamera.lastWorldPosition));
        }
    }
}

public class MovableAreaTouchedEventArgs : EventArgs {
    public MovableAreaTouchedEventArgs(Vector3 targetPosition) {
        this.targetPosition = targetPosition;
    }

    public Vector3 targetPosition { get; private set; }
}
