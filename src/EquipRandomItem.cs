using UnityEngine;

/// <summary>
/// Simple script showing how to tie clicking on an object to the process of equipping a random item.
/// </summary>
[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Draws from the first database only. The position picked in its list is also passed as the
	/// item ID.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// Get a list of all items in the database
		var list = InvDatabase.list[0].items;

		// If we have some items in the database, let's continue
		if (list.Count == 0) return;
		// Quality indexes run from 0 to 11, since the integer Random.Range excludes 12.
		int q = 12;

		// Pick a random item ID
		int index = Random.Range(0, list.Count);

		// Retrieve the actual item
		var item = list[index];

		// Item ID is referencing an index within the items list stored in the database.

		// Create the item by picking a random quality and level
		InvGameItem ic = new InvGameItem(index, item);
		ic.quality = (InvGameItem.Quality)Random.Range(0, q);
		ic.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

		// Equip the item through the equipment container -- this will remove it from the player's inventory
		equipment.Equip(ic);
	}
}
