/*
 * Loads a character's share image from Resources by number and id, for example Character SNS
 * Images/3_Normal; returns null when the image is missing.
 */
using UnityEngine;

public static class CharacterSNSTextures {
    public static Texture2D GetTexture(CharacterMetadata character) {
        var textureName = string.Format("Character SNS Images/{0}_{1}", character.number, character.id);
        return (Texture2D)Resources.Load(textureName, typeof(Texture2D));
    }
}
