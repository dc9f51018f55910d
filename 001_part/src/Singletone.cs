using UnityEngine;

public static class Singletone<T> where T : Component {
    static T _instance;

    public static T instance {
        get {
            if (!_instance) {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}
