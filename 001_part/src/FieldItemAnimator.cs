/*
 * Plays a named field-item animation from metadata by loading its atlas from Resources and passing
 * base name, loop flag and fps to the sprite animator; also shows or hides the sprite.
 */
using UnityEngine;

public class FieldItemAnimator : MonoBehaviour
{
	public SpriteAnimator spriteAnimator;
	public FieldItemMetadata metadata;

	public void PlayAnimation(string animationName, bool loop = false) 
	{	
		var animation = metadata.GetAnimation(animationName);
		// e.g. atlasName "Seed" gives "Field Item Atlases/Seed/Seed"; if no atlas is found the
		// cast yields null.
		var path = string.Format("Field Item Atlases/{0}/{0}", animation.atlasName);
		var atlas = Resources.Load(path, typeof (UIAtlas)) as UIAtlas;
		
		spriteAnimator.Sprite.atlas = atlas;
		spriteAnimator.SpriteBaseName = animation.baseName;
		spriteAnimator.PlayAnimation(animation.animationName, loop, false, animation.fps);
	}

    public void DisplaySprite()
    {
        spriteAnimator.Sprite.enabled = true;
    }

    public void HiddenSprite()
    {
        spriteAnimator.Sprite.enabled = false;
    }
}
