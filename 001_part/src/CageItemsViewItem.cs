/*
 * One cell of a cage item grid. Awake instantiates its own thumbnail StateManager;
 * RefreshThumbnail picks the thumbnail state by the metadata type and sets its sprite by id.
 * UpdateState restyles frame, tag, overlays and tint for one of four states, and a click raises
 * selected. For Locked, a shadow atlas replaces the thumbnail atlas and its dispose action is
 * kept, then run before the next state change and on destroy.
 */
using System;
using UnityEngine;

public class CageItemsViewItem : MonoBehaviour
{
	public enum State
	{
		Selected,
		Owned,
		Buyable,
		Locked
	}
	
	public event EventHandler selected;

	public StateManager thumbnailsPrefab;
	public UISprite frameSprite;
	public UISprite tagSprite;
	public UILabel tagLabel;
	public UISprite lockedSprite;
	public UISprite checkedSprite;

	public int x;
	public int y;

	private StateManager _thumbnails;
	private CageItemMetadata _metadata;
	/// <summary>
	/// Cleanup returned by ShadowAtlas.Create; null while no shadow atlas is held.
	/// </summary>
	private Action _disposeShadowAtlas;

	public CageItemMetadata metadata
	{
		get { return _metadata; }
		set { _metadata = value; }
	}

	public void RefreshThumbnail()
	{
		// Needs metadata set and Awake run; the state is changed first so spriteName goes to the
		// newly current sprite.
		_thumbnails.ChangeState(_metadata.type);
		_thumbnails.current.GetComponent<UISprite>().spriteName = _metadata.id;
	}

	public void UpdateState(State state)
	{
		DisposeShadowAtlas();

		if (state == State.Selected)
		{
			ChangeColor("Red");
			tagLabel.text = string.Empty;
			lockedSprite.enabled = false;
			checkedSprite.enabled = true;
			_thumbnails.current.GetComponent<UISprite>().color = Color.white;
		}
		else if (state == State.Owned)
		{
			ChangeColor("Blue");
			tagLabel.text = Localization.Get("SHOP_ITEM_PLACABLE");
			lockedSprite.enabled = false;
			checkedSprite.enabled = false;
			_thumbnails.current.GetComponent<UISprite>().color = Color.white;
		}
		else if (state == State.Buyable)
		{
			ChangeColor("Orange");
			// e.g. price 1500 gives "1,500 PP", separators depending on culture.
			tagLabel.text = string.Format("{0:N0} PP", _metadata.price);
			lockedSprite.enabled = false;
			checkedSprite.enabled = false;
			_thumbnails.current.GetComponent<UISprite>().color = Color.white;
		}
		else if (state == State.Locked)
		{
			ChangeColor("Orange");
			tagLabel.text = "Lv. " + _metadata.unlockLevel;
			lockedSprite.enabled = true;
			checkedSprite.enabled = false;
			var thumbnailSprite = _thumbnails.current.GetComponent<UISprite>();
			thumbnailSprite.color = Color.grey;
			// The current atlas is passed in, and the returned dispose action is stored for
			// DisposeShadowAtlas.
			thumbnailSprite.atlas = ShadowAtlas.Create(thumbnailSprite.atlas, out _disposeShadowAtlas);
		}
	}

	protected virtual void OnSelected(EventArgs e) 
	{
		if (selected != null) {
			selected(this, e);
		}
	}

	void Awake()
	{
		_thumbnails = Instantiate(thumbnailsPrefab) as StateManager;
		_thumbnails.transform.parent = transform;
		_thumbnails.transform.localScale = Vector3.one;
	}

	void OnDestroy()
	{
		DisposeShadowAtlas();
	}

	void DisposeShadowAtlas()
	{
		if (_disposeShadowAtlas != null)
		{
			_disposeShadowAtlas();
			_disposeShadowAtlas = null;
		}
	}

	void OnClick()
	{
		OnSelected(EventArgs.Empty);
	}

	/// <summary>
	/// e.g. "Red" selects the sprites "Frame_Red" and "Tag_Red".
	/// </summary>
	void ChangeColor(string color)
	{
		frameSprite.spriteName = "Frame_" + color;
		tagSprite.spriteName = "Tag_" + color;
	}
}
