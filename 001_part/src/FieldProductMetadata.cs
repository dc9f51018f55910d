using UnityEngine;

/// <summary>
/// Its id is the countable item type that a harvest adds to.
/// </summary>
public class FieldProductMetadata : ScriptableObject {
    public string id;
}
