using System;
using UnityEngine;

public static class ShadowAtlas {
    /// <summary>
    /// A copy of the atlas drawn in grey; dispose destroys the copy and its material.
    /// </summary>
    public static UIAtlas Create(UIAtlas atlas, out Action dispose) {
        var shadow = (UIAtlas)UnityEngine.Object.Instantiate(atlas);
        var material = new Material(Shader.Find("Custom/Shadow"));
        material.color = new Color(0.4f, 0.4f, 0.4f);
        material.mainTexture = atlas.texture;
        shadow.spriteMaterial = material;
        dispose = () => {
            UnityEngine.Object.Destroy(material);
            UnityEngine.Object.Destroy(shadow.gameObject);
        };
        return shadow;
    }
}
