/*
 * Loads character atlases from Resources and puts a character's first idle frame on a UISprite,
 * optionally as a grey shadow.
 */
using UnityEngine;

public static class CharacterAtlases {
    public static UIAtlas LoadAtlas(string characterId, string atlasName) {
        var name = string.Format("Character Atlases/{0}/{1}/{1}", characterId, atlasName);
        return (UIAtlas)Resources.Load(name, typeof(UIAtlas));
    }

    /// <summary>
    /// clean is both input and output: a cleanup left by a previous call runs first, and a new one
    /// that undoes this call is stored. Example: id Normal loads atlas Normal_Idle1 and sprite
    /// Normal_Idle1_1.
    /// </summary>
    public static void MakeIdleSprite(UISprite sprite, string characterId, bool isShadow, ref System.Action clean) {
        if (clean != null) {
            clean();
            clean = null;
        }
        var atlasName = "Idle1";
        var atlas = LoadAtlas(characterId, characterId + "_" + atlasName);
        if (isShadow) {
            // The shadow uses a copy of the atlas so the shared atlas keeps its material; clean
            // later destroys the copy and its material.
            atlas = (UIAtlas)Object.Instantiate(atlas);
            var mat = new Material(Shader.Find("Custom/Shadow"));
            mat.color = new Color(0.4F,0.4F,0.4F);
            mat.mainTexture = atlas.texture;
            atlas.spriteMaterial = mat;
        }
        string spriteName = string.Format("{0}_{1}_1", characterId, atlasName);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();

        bool cleaned = false;
        clean = () => {
            // The cleaned flag makes repeated calls to clean do nothing.
            if (cleaned) {
                return;
            }
            if (isShadow && atlas != null) {
                Object.Destroy(atlas.spriteMaterial);
                Object.Destroy(atlas.gameObject);
            }
            sprite.atlas = null;
            cleaned = true;
        };
    }
}
