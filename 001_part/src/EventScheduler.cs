using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs scheduled actions from Update once their time on the `time` clock has come.
/// </summary>
public class EventScheduler : MonoBehaviour {
    public class Event {
        internal float time;
        internal Action action;
        internal bool cancelled;
    }

    public Func<float> time = () => Time.time;

    readonly List<Event> _events = new List<Event>();

    public Event ScheduleEvent(Action action, float delay = 0f) {
        var e = new Event { time = time() + delay, action = action };
        _events.Add(e);
        return e;
    }

    public void CancelEvent(Event e) {
        if (e != null) {
            e.cancelled = true;
            _events.Remove(e);
        }
    }

    public void CancelAllEvents() {
        foreach (var e in _events.ToArray()) {
            CancelEvent(e);
        }
    }

    void Update() {
        var now = time();
        // A callback may cancel the events after it, so each is checked again just before it runs.
        foreach (var e in _events.Where(e => e.time <= now).OrderBy(e => e.time).ToArray()) {
            if (!e.cancelled) {
                _events.Remove(e);
                e.action();
            }
        }
    }
}
