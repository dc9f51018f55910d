using System.Linq;
using UnityEngine;

/// <summary>
/// A field item grows for growthSeconds, then gives productCount of its product.
/// </summary>
public class FieldItemMetadata : ScriptableObject {
    public string id;
    public float growthSeconds;
    public string productId;
    public int productCount;
    public AnimationOnAtlas[] animations;

    public AnimationOnAtlas GetAnimation(string name) {
        return animations.First(a => a.animationName == name);
    }
}
