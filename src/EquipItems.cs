using UnityEngine;

/// <summary>
/// Simple script that can be attached to a game object to automatically equip them at start.
/// </summary>
[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of item IDs that should be equipped.
	/// </summary>
	public int[] itemIDs;

	/// <summary>
	/// Runs once, then removes itself. InvEquipment is added if missing, so it always exists
	/// afterwards.
	/// </summary>
	void Start ()
	{
		// If we have some items to equip
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Find the equipment component
			InvEquipment eq = GetComponent<InvEquipment>();

			// If we don't find one, add it to the player
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the maximum, so quality indexes run from 0 to 11.
			int q = 12;

			// Iterate through all listed items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int index = itemIDs[i];

				// Find the referenced base item
				InvBaseItem item = InvDatabase.FindByID(index);

				// Unknown IDs are logged and skipped, so the remaining items are still equipped.
				if (item != null)
				{
					// Create an item using the retrieved item as the base
					InvGameItem ic = new InvGameItem(index, item);

					// Give it a random quality and level
					ic.quality = (InvGameItem.Quality)Random.Range(0, q);
					ic.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

					// Equip the item
					eq.Equip(ic);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + index);
			}
		}

		// We're done with this script now
		Destroy(this);
	}
}
