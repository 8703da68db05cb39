// Small replacement for NGUI's inventory example (not NGUI's code): items, the item database, the
// equipment, the item storage and the slot that swaps items with the one held on the cursor.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem {
	public enum Slot { None, Weapon, Head }

	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
	// Prefab shown on the model while the item is equipped.
	public GameObject attachment;
}

public class InvGameItem {
	public enum Quality { Ruined, Cracked, Chipped, Plain, Common, Decent, Fine, Sound, Keen, Rare, Exalted, Mythic }

	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour {
	public static readonly List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>
	/// An ID is the item's position in the first database's items.
	/// </summary>
	public static InvBaseItem FindByID(int id) {
		if (list.Count == 0 || id < 0 || id >= list[0].items.Count) return null;
		return list[0].items[id];
	}
}

public class InvEquipment : MonoBehaviour {
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) {
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>
	/// An item of another slot comes back unchanged. Otherwise the slot takes it, the slot's
	/// attachment points show its prefab (none when emptied) and the previous item is returned.
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if (item != null && item.baseItem.slot != slot) return item;

		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		foreach (InvAttachmentPoint point in gameObject.GetComponentsInChildren<InvAttachmentPoint>()) {
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		}
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		InvGameItem item;
		return items.TryGetValue(slot, out item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;
	readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) {
		InvGameItem item;
		return slot >= 0 && slot < maxItemCount && items.TryGetValue(slot, out item) ? item : null;
	}

	/// <summary>
	/// Out of range, the item itself comes back.
	/// </summary>
	public InvGameItem Replace(int slot, InvGameItem item) {
		if (slot < 0 || slot >= maxItemCount) return item;

		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		return previous;
	}
}

public abstract class UIItemSlot : MonoBehaviour {
	// The item held on the cursor, one for all slots.
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		mDraggedItem = Replace(mDraggedItem);
	}
}
