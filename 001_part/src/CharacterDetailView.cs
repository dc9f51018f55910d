/*
 * Detail screen for one character. Awake loads an optional evolution-requirements prefab from the
 * path in app settings and collects the child SNS buttons. Show fills the sprite, animation, name,
 * description, requirements view and share buttons, hiding or blanking what would reveal a locked
 * character. Back returns to the previous screen.
 */
using UnityEngine;

public class CharacterDetailView : MonoBehaviour
{
	public UISprite hamsterSprite;
	public UILabel hamsterNameLabel;
	public UILabel hamsterDescriptionLabel;
	public UILabel shareLabel;
	public Transform evolutionRequirementsViewLocator;
	
	IEvolutionRequirementsView _evolutionRequirementsView;
	SNSButton[] _snsButtons;
	System.Action _cleanIdleSprite;

	#region MonoBehaviour
	
	void Awake() 
	{
		_evolutionRequirementsView = CreateEvolutionRequirementsView();
		_snsButtons = GetComponentsInChildren<SNSButton>();
	}

	void OnDestroy() 
	{
		if (_cleanIdleSprite != null)
		{
			_cleanIdleSprite();
		}
	}

	#endregion

	#region public
	
	public void Back() 
	{
		ScreenManager.finder.cached.GoToLastView();
	}
	
	public void Show(CharacterMetadata character) 
	{
		var characterData = DataFinder.Cached<ICharacterData>();
		var isUnlocked = characterData.IsCharacterUnlocked(character.id);
		
		// The ref field carries the previous cleanup action into each call; whatever it holds runs
		// on destroy.
		CharacterAtlases.MakeIdleSprite(hamsterSprite, character.id, !isUnlocked, ref _cleanIdleSprite);
		
		if (isUnlocked)
		{
			// Only unlocked characters animate; locked ones stay static with UISpriteAnimation
			// disabled.
			var animator = hamsterSprite.GetComponent<CharacterAnimator>();
			animator.character = character;
			animator.PlayAnimation("Idle");
			hamsterSprite.GetComponent<UISpriteAnimation>().enabled = true;
		}
		else
		{
			hamsterSprite.GetComponent<UISpriteAnimation>().enabled = false;
		}
		
		hamsterNameLabel.text = isUnlocked ? Localization.Get(character.fullDisplayNameLocalizationKey) : "???";
		hamsterDescriptionLabel.text = isUnlocked ? Localization.Get(character.descriptionLocalizationKey) : "???";
		shareLabel.enabled = isUnlocked;
		
		// Null when nothing loaded from the path or the instance has no IEvolutionRequirementsView
		// component.
		if (_evolutionRequirementsView != null) {
			_evolutionRequirementsView.Show(character);
		}		
		foreach (var button in _snsButtons) {
			// Skips buttons whose objects have been destroyed since Awake.
			if (button != null) {
				if (isUnlocked) {
					button.gameObject.SetActive(true);
					button.texture = CharacterSNSTextures.GetTexture(character);
					button.message = Localization.Get("DETAIL_VIEW_SNS_MESSAGE");
				}
				else 
				{
					button.gameObject.SetActive(false);
					// Blanking texture and message keeps a hidden button from holding an earlier
					// unlocked character's data.
					button.texture = null;
					button.message = string.Empty;
				}
			}
		}
	}

	#endregion

	#region private	
	
	IEvolutionRequirementsView CreateEvolutionRequirementsView()
	{
		var viewPath = AppSettingsManager.cachedSettings.assetPathsSettings.evolutionRequirementsView;
		// Resources.Load yields null when no asset is at the path, which the implicit bool check
		// rejects.
		var prefab = Resources.Load(viewPath, typeof(GameObject));
		if (prefab) {
			var viewObject = Instantiate(prefab) as GameObject;
			viewObject.transform.parent = evolutionRequirementsViewLocator;
			viewObject.transform.localPosition = Vector3.zero;
			viewObject.transform.localScale = Vector3.one;

			return viewObject.GetComponent(typeof(IEvolutionRequirementsView)) as IEvolutionRequirementsView;
		}
		return null;
	}

	#endregion
}
