/*
 * Dialog components built on UILabel. Dialog raises closed and then destroys its own GameObject.
 * Each dialog kind sits on that same object and adds any label it lacks in Awake.
 * ConfirmationDialog records which button was pressed before closing, so closed handlers can read
 * isOK.
 */
using System;
using UnityEngine;

public class Dialog : MonoBehaviour {
    public event EventHandler closed;

    /// <summary>
    /// Handlers run before Destroy, so they can still read sibling components such as
    /// ConfirmationDialog.isOK.
    /// </summary>
    public void Close() {
        if (closed != null) {
            closed(this, EventArgs.Empty);
        }
        Destroy(gameObject);
    }
}

public class ConfirmationDialog : MonoBehaviour {
    UILabel _label;
    bool _isOK;

    public string text {
        get { return _label.text; }
        set { _label.text = value; }
    }

    public bool isOK {
        get { return _isOK; }
    }

    public Dialog dialog {
        get { return GetComponent<Dialog>(); }
    }

    /// <summary>
    /// isOK is set before Close, because the closed handlers read it right away.
    /// </summary>
    public void OK() {
        _isOK = true;
        dialog.Close();
    }

    public void Cancel() {
        _isOK = false;
        dialog.Close();
    }

    void Awake() {
        // An existing label is reused, else one is added; text can't be used before this runs,
        // since _label stays null until then.
        _label = GetComponent<UILabel>() ? GetComponent<UILabel>() : gameObject.AddComponent<UILabel>();
    }
}

public class MessageDialog : MonoBehaviour {
    UILabel _label;

    public string text {
        get { return _label.text; }
        set { _label.text = value; }
    }

    void Awake() {
        _label = GetComponent<UILabel>() ? GetComponent<UILabel>() : gameObject.AddComponent<UILabel>();
    }
}

public class SNSDialog : MonoBehaviour {
    UILabel _title;
    UILabel _text;
    Texture2D _texture;

    public string title {
        get { return _title.text; }
        set { _title.text = value; }
    }

    public string text {
        get { return _text.text; }
        set { _text.text = value; }
    }

    public Texture2D texture {
        get { return _texture; }
    }

    public void SetSNSTexture(Texture2D texture) {
        _texture = texture;
    }

    void Awake() {
        // Title and Text get child GameObjects with their own labels, unlike the other dialogs,
        // which put one label on themselves.
        _title = AddLabel("Title");
        _text = AddLabel("Text");
    }

    UILabel AddLabel(string name) {
        var label = new GameObject(name).AddComponent<UILabel>();
        label.transform.parent = transform;
        return label;
    }
}

public class LoginBonusDialog : MonoBehaviour {
    public UILabel message;

    void Awake() {
        message = GetComponent<UILabel>() ? GetComponent<UILabel>() : gameObject.AddComponent<UILabel>();
    }
}

public class TutorialDialog : MonoBehaviour {
    public UILocalize message;

    public Dialog dialog {
        get { return GetComponent<Dialog>(); }
    }

    void Awake() {
        // Makes sure a UILabel is on the object before the UILocalize is found or added.
        if (!GetComponent<UILabel>()) {
            gameObject.AddComponent<UILabel>();
        }
        message = GetComponent<UILocalize>() ? GetComponent<UILocalize>() : gameObject.AddComponent<UILocalize>();
    }
}

/// <summary>
/// Has no members, so ShowDialog&lt;AdDialog&gt; gives just a named Dialog object.
/// </summary>
public class AdDialog : MonoBehaviour {
}
