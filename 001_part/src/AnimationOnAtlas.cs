using System;

/// <summary>
/// The frames are the sprites baseName_1..n of the atlas.
/// </summary>
[Serializable]
public class AnimationOnAtlas {
    public string animationName;
    public string atlasName;
    public string baseName;
    public int fps;
}
