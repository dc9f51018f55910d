/*
 * Hides the sibling NendAdIcon while any dialog is showing and shows it again when none is;
 * _hidden keeps Hide and Show from being called every frame.
 */
using UnityEngine;

public class HideNendIconBehindDialog : MonoBehaviour {
    NendAdIcon _icon;
    bool _hidden = false;

    void Awake() {
        _icon = GetComponent<NendAdIcon>();
    }

    void LateUpdate() {
        if (DialogManager.finder.cached.current && !_hidden) {
            _icon.Hide();
            _hidden = true;
        } else if (!DialogManager.finder.cached.current && _hidden) {
            _icon.Show();
            _hidden = false;
        }
    }
}
