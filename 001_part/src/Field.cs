/*
 * Owns the item holders found under it, sorted by name in Awake, and places, replaces, scales and
 * destroys field items in them. Start restores items from saved field data through the field
 * settings and starts field music; DumpItems writes the current items back to that data. Other
 * components read items to change every item at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Field : MonoBehaviour
{
	public static readonly ComponentFinderWithTag<Field> finder = new ComponentFinderWithTag<Field>("Field");
	
	public int topRowDepth;
	
	FieldItemHolder[] _itemHolders;
	
	public IEnumerable<FieldItemHolder> itemHolders {
		get { return _itemHolders; }
	}
	
	public IEnumerable<FieldItem> items {
		// The Unity object check drops holders without a live item; the query is lazy and re-runs
		// on each enumeration.
		get { return itemHolders.Where(h => h.item).Select(h => h.item); }
	}

	static AppSettings settings {
		get { return AppSettingsManager.cachedSettings; }
	}
	
	IFieldData fieldData {
		get { return DataFinder.Cached<IFieldData>(); }
	}

	public bool PlaceItemAt(FieldItemStatus status, FieldItemHolder holder)
	{
		var localPosition = Vector3.zero;
		// A replacement keeps the old item's local position; a new item starts at zero.
		if (holder.item) {
			localPosition = holder.item.transform.localPosition;
			GameObject.Destroy(holder.item.gameObject);
		}
		
		var prefab = Resources.Load("Field Item", typeof(FieldItem)) as FieldItem;
		var item = Instantiate(prefab) as FieldItem;
		item.transform.parent = holder.transform;
		item.transform.localPosition = localPosition;
		item.transform.localScale = Vector3.one;
		item.status = status;
		// e.g. topRowDepth 10 and relativeDepth 3 give depth 13.
		item.sprite.depth = topRowDepth + holder.relativeDepth;
		holder.item = item;
		return true;
	}
	
	public bool PlaceItemAtRandomLocation(FieldItemStatus status)
	{		
		var holder = ChooseOne(_itemHolders.Where(
			h => h.isEmpty || (h.item && h.item.status.overwritable)).ToArray());
		if (holder != null) {
			return PlaceItemAt(status, holder);
		}
		// False only when no holder qualifies.
		return false;
	}
	
	public void DestroyAllItems() 
	{
		foreach(var item in items) {
			GameObject.Destroy(item.gameObject);
		}
	}

	public void ScaleItems(float scale)
	{
		foreach(var item in items) {
			item.gameObject.transform.localScale = new Vector3(scale, scale, 1);
		}
	}
	
	public void DumpItems()
	{
		fieldData.fieldItems = settings.fieldSettings.DumpItems(this);
	}

	#region MonoBehaviour
	
	void Awake()
	{
		// Sorting by name gives an order that does not depend on hierarchy order.
		_itemHolders = GetComponentsInChildren<FieldItemHolder>()
			.OrderBy(h => h.name)
			.ToArray();
	}

	void Start()
	{
		settings.fieldSettings.LoadItems(this, fieldData.fieldItems);
		BGMManager.finder.cached.PlayBGM(BGMType.Field);
	}

	#endregion
		
	static T ChooseOne<T>(T[] array)
	{
		// An empty array yields default(T), null for classes; Random.Range with ints excludes the
		// upper bound.
		return array.Length > 0 ? array[Random.Range(0, array.Length)] : default(T);
	}
}
