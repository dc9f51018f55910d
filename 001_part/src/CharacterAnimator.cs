/*
 * Plays named animations for the current character on a SpriteAnimator and plays sound effects on
 * certain frames. PlayAnimation records the animation type, picks a random variant from the
 * character metadata, swaps in the matching atlas and sprite base name, then starts playback. The
 * frame handler set in Awake reads the recorded type to choose a sound.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {
    public SpriteAnimator controller;
    public CharacterMetadata character;

    public SpriteAnimator spriteAnimator {
        get {
            return controller;
        }
    }

    public AnimationOnAtlas PlayAnimation(string animationType, float timeScale = 1f) {
        this.animType = animationType;
        var anim = character.GetRandomAnimation(animationType);
        RefreshSpriteAnimator(anim);
        bool loop = character.IsLoopAnimation(animationType);
        bool isDouble = character.isDoubleAnimation(animationType);
        // The playback rate scales the variant's fps and rounds it: 12 fps at timeScale 0.5 plays
        // at 6.
        int fps = Mathf.RoundToInt(anim.fps * timeScale);
        spriteAnimator.PlayAnimation(anim.animationName, loop, isDouble, fps);
        return anim;
    }

    void RefreshSpriteAnimator(AnimationOnAtlas anim) {
        string characterId = character.id;
        // The DEFAULT character loads its atlases from the Normal folder.
        if (characterId == "DEFAULT")
        {
            characterId = "Normal";
        }
        spriteAnimator.Sprite.atlas = CharacterAtlases.LoadAtlas(characterId, anim.atlasName);
        spriteAnimator.SpriteBaseName = anim.baseName;
    }

    private string animType = "";

    void Awake() {
        // Each sound is a prefab instance destroyed after its clip length. Swing sounds fire on
        // frame 1 only when the animation plays doubled; Eat sounds fire on frames 1 and 3.
        spriteAnimator.SetEventHandler(delegate(object sender, AnimationEventArgs e) {
            if (animType == "Swing" && e.Index == 1 && e.IsDouble) {
                GameObject sound = (GameObject)Instantiate(Resources.Load("SE/Swing Sound", typeof(GameObject)));
                Destroy(sound, sound.audio.clip.length);
            }
            if (animType == "Eat") {
                if (e.Index == 1) {
                    GameObject sound = (GameObject)Instantiate(Resources.Load("SE/Eat1 Sound", typeof(GameObject)));
                    Destroy(sound, sound.audio.clip.length);
                }
                if (e.Index == 3) {
                    GameObject sound = (GameObject)Instantiate(Resources.Load("SE/Eat2 Sound", typeof(GameObject)));
                    Destroy(sound, sound.audio.clip.length);
                }
            }
        });
    }
}
