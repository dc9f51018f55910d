/*
 * Sends a one-shot HTTP query for a given name, type and version, and reports the yes/no answer
 * through a callback. Create builds a throwaway GameObject carrying the component and copies the
 * parameters into it. It also hooks the finished event, so the caller's callback gets the result
 * and then the GameObject is destroyed. Unity runs the Start coroutine after Create returns; Start
 * fetches the response, sets the result and raises finished once on each path.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdControllerRequest : MonoBehaviour {
    /// <summary>
    /// None until Start finishes. True only for a response body of exactly "1", False for any other
    /// body, and Error on a network error or when the component was not set up by Create.
    /// </summary>
    public enum Result {
        None,
        True,
        False,
        Error
    }

    public event EventHandler finished;

    public Result result {
        get {
            return _result;
        }
    }

    public static AdControllerRequest Create(string name, string type, string version, Action<Result> onFinished) {
        var go = new GameObject("Ad Controller Request");
        var request = go.AddComponent<AdControllerRequest>();
        request._name = name;
        request._type = type;
        request._version = version;
        // Start checks this flag, so a component added without Create reports Error instead of
        // sending a request.
        request._start = true;
        request.finished += delegate(object sender, EventArgs e) {
            var req = (AdControllerRequest)sender;
            onFinished(req.result);
            // Destroying the GameObject after the callback makes each request single-use.
            Destroy(go);
        };
        return request;
    }

    protected virtual void OnFinished(EventArgs e) {
        if (finished != null) {
            finished(this, e);
        }
    }

    string _name;
    string _type;
    string _version;
    bool _start;
    Result _result = Result.None;

    IEnumerator Start() {
        if (!_start) {
            _result = Result.Error;
            OnFinished(EventArgs.Empty);
            yield break;
        }
        string url = string.Format("http://adcontroller.example/wadctrl.php?name={0}&type={1}&version={2}", _name, _type, _version);
        using (WWW www = new WWW(url)) {
            yield return www;
            bool isError = !string.IsNullOrEmpty(www.error);
            if (isError) {
                _result = Result.Error;
                OnFinished(EventArgs.Empty);
                yield break;
            }
            if (www.text == "1") {
                _result = Result.True;
                OnFinished(EventArgs.Empty);
                yield break;
            }
            _result = Result.False;
            OnFinished(EventArgs.Empty);
        }
    }
}
