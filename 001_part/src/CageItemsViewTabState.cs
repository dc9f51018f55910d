/*
 * Holds a tab's item type string and tab index as inspector data, with no behaviour of its own.
 */
using UnityEngine;

public class CageItemsViewTabState : MonoBehaviour
{
	public string itemType;
	public int tabIndex;
}
