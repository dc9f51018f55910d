/*
 * Pages through all characters, sorted by number, in a wCount by hCount grid of item buttons built
 * once in Awake. The current page is static, so it survives the view being rebuilt and is reset
 * from outside. Populate fills cells row by row from the page's first index and hides cells past
 * the end. Clicking a cell opens the CharacterDetail screen for its character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterCollectionView : MonoBehaviour
{
	public CharacterCollectionViewItem itemPrefab;
	public int wCount;
	public int hCount;
	public Vector3 spacing;
	public GameObject previousButton;
	public GameObject nextButton;
	public Transform itemButtonsLocator;
	
	/// <summary>
	/// Shared by all instances; cleared through ResetCurrentPage.
	/// </summary>
	private static int currentPage = 0;
	
	List<CharacterMetadata> _allCharacters;
	CharacterCollectionViewItem[,] _items;
	
	int itemsPerPage {
		get { return wCount * hCount; }
	}

	bool hasNextPage {
		// Float division counts a partial last page, e.g. 25 characters at 12 per page: 25/12 ≈
		// 2.08, true on pages 0 and 1, false on page 2.
		get { return _allCharacters.Count / (float)itemsPerPage > currentPage + 1; }
	}

	bool hasPreviousPage {
		get { return currentPage > 0; }
	}
	
	public static void ResetCurrentPage() {
		currentPage = 0;
	}
	
	public void Back() 
	{
		ScreenManager.finder.cached.GoToCage();
	}
	
	public void PreviousPressed() {
		// Depends on the previous button being hidden on page 0 to keep the page non-negative.
		currentPage--;
		RefreshPreviousAndNextButtons();
		Populate();
	}
	
	public void NextPressed() {
		currentPage++;
		RefreshPreviousAndNextButtons();
		Populate();
	}
	
	void Awake() 
	{
		var settings = AppSettingsManager.cachedSettings;
		_allCharacters = new List<CharacterMetadata>(settings.characters.Values.OrderBy(c => c.number));
	
		// Indexed [column, row] while the loops run rows outermost.
		_items = new CharacterCollectionViewItem[wCount, hCount];
		for (var i = 0; i < hCount; i++) 
		{
			for (var j = 0; j < wCount; j++) 
			{
				var item = Instantiate(itemPrefab) as CharacterCollectionViewItem;
				item.transform.parent = itemButtonsLocator;
				// e.g. spacing (100, -120) with j=2, i=1 gives (200, -120); the Vector2 has z 0,
				// so spacing's z is dropped.
				item.transform.localPosition = Vector3.Scale(spacing, new Vector2(j, i));
				item.transform.localScale = Vector3.one;
				item.clicked += OnCharacterClicked;
				_items[j, i] = item;
			}
		}
		
		RefreshPreviousAndNextButtons();
	}

	void Start() 
	{
		Populate();
	}

	void Populate() 
	{
		// e.g. page 1 with 12 per page starts at character index 12.
		var counter = currentPage * itemsPerPage;
		for (var i = 0; i < hCount; i++) 
		{
			for (var j = 0; j < wCount; j++)
			{
				var item = _items[j, i];
				if (counter < _allCharacters.Count)
				{
					item.gameObject.SetActive(true);
					item.Show(_allCharacters[counter]);
				}
				else
				{
					item.gameObject.SetActive(false);
				}
				
				counter++;
			}
		}
	}

	void OnCharacterClicked(object sender, EventArgs e)
	{
		var character = (sender as CharacterCollectionViewItem).character;
		var state = ScreenManager.finder.cached.GoTo("CharacterDetail");
		var detailView = state.screen.GetComponent<CharacterDetailView>();
		detailView.Show(character);
	}
	
	void RefreshPreviousAndNextButtons()
	{
		previousButton.SetActive(hasPreviousPage);
		nextButton.SetActive(hasNextPage);
	}
}
