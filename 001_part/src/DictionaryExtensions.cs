using System;
using System.Collections.Generic;

public static class DictionaryExtensions {
    /// <summary>
    /// The value under key, first stored from create where there is none.
    /// </summary>
    public static TValue SetDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create) {
        TValue value;
        if (!dictionary.TryGetValue(key, out value)) {
            value = create();
            dictionary.Add(key, value);
        }
        return value;
    }
}
