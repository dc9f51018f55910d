/*
 * A grid cell that shows one character's idle sprite and name, in locked form when the character
 * is not unlocked, and raises clicked with itself as sender so the owner can read character.
 */
using System;
using UnityEngine;

public class CharacterCollectionViewItem : MonoBehaviour
{
	public event EventHandler clicked;

	public UISprite characterSprite;
	public UILabel nameLabel;

	CharacterMetadata _character;
	Action _cleanIdleSprite;

	public CharacterMetadata character
	{
		get { return _character; }
	}

	public void Show(CharacterMetadata character) 
	{
		_character = character;
		var characterData = DataFinder.Cached<ICharacterData>();
		var isUnlocked = characterData.IsCharacterUnlocked(character.id);
		
		// The third argument is true for a locked character; the cleanup action held in the ref
		// field runs on destroy.
		CharacterAtlases.MakeIdleSprite(characterSprite, _character.id, !isUnlocked, ref _cleanIdleSprite);
		nameLabel.text = isUnlocked 
			? Localization.Get(_character.shortDisplayNameLocalizationKey) 
			: Localization.Get("COLLECTION_LOCKED_NAME");
	}

	protected virtual void OnClicked(EventArgs e) 
	{
		if (clicked != null) {
			clicked(this, e);
		}
	}
	
	void OnClick() 
	{
		// Sends the click to analytics with the character id first, so Show must have set
		// _character.
		GA.TrackEvent("CollectionView", "ItemClicked", _character.id, 0);
		OnClicked(EventArgs.Empty);
	}

	void OnDestroy() 
	{
		if (_cleanIdleSprite != null)
		{
			_cleanIdleSprite();
		}
	}
}
