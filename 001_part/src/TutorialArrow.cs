using UnityEngine;

public class TutorialArrow : MonoBehaviour {
    public static readonly ComponentFinderWithTag<TutorialArrow> finder =
        new ComponentFinderWithTag<TutorialArrow>("TutorialArrow");

    public UISprite sprite;

    public void ShowWithSnap(string tag) {
        ShowWithSnap(tag, Vector3.zero);
    }

    public void ShowWithSnap(string tag, Vector3 offset) {
        Show(GameObject.FindGameObjectWithTag(tag).transform.position + offset);
    }

    public void ShowWithSnap(Transform target) {
        Show(target.position);
    }

    public void Hide() {
        sprite.enabled = false;
    }

    void Show(Vector3 position) {
        transform.position = position;
        sprite.enabled = true;
    }
}
