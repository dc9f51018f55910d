using System;
using System.Linq;
using UnityEngine;

public class AnimationEventArgs : EventArgs {
    public AnimationEventArgs(int index, bool isDouble) {
        Index = index;
        IsDouble = isDouble;
    }

    /// <summary>
    /// The frame shown, from 1.
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// True on the second pass of a double animation.
    /// </summary>
    public bool IsDouble { get; private set; }
}

/// <summary>
/// Plays the atlas sprites SpriteBaseName_1..n on Sprite at fps; a double animation plays them twice.
/// </summary>
public class SpriteAnimator : MonoBehaviour {
    public UISprite Sprite;
    public string SpriteBaseName;

    EventHandler<AnimationEventArgs> _handler;
    int _frames;
    int _frame;
    float _fps;
    float _elapsed;
    bool _loop;
    bool _double;
    bool _secondPass;
    bool _playing;

    public void SetEventHandler(EventHandler<AnimationEventArgs> handler) {
        _handler = handler;
    }

    public void PlayAnimation(string animationName, bool loop, bool isDouble, int fps) {
        var names = Sprite.atlas == null ? new string[0] : Sprite.atlas.spriteNames;
        _frames = 0;
        while (names.Contains(SpriteBaseName + "_" + (_frames + 1))) {
            _frames++;
        }
        _loop = loop;
        _double = isDouble;
        _secondPass = false;
        _fps = fps;
        _elapsed = 0f;
        _playing = _frames > 0 && fps > 0;
        if (_playing) {
            Show(1);
        }
    }

    void Update() {
        if (!_playing) {
            return;
        }
        _elapsed += Time.deltaTime;
        int frame = Mathf.FloorToInt(_elapsed * _fps) + 1;
        if (frame > _frames) {
            if (_double && !_secondPass) {
                _secondPass = true;
            } else if (_loop) {
                _secondPass = false;
            } else {
                _playing = false;
                return;
            }
            _elapsed = 0f;
            frame = 1;
        }
        if (frame != _frame) {
            Show(frame);
        }
    }

    void Show(int frame) {
        _frame = frame;
        Sprite.spriteName = SpriteBaseName + "_" + frame;
        if (_handler != null) {
            _handler(this, new AnimationEventArgs(frame, _secondPass));
        }
    }
}
