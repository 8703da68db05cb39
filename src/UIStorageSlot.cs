using UnityEngine;

/// <summary>
/// A single generic item slot used within the inventory.
/// </summary>
[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// UIItemStorage component this slot is tied to.
	/// </summary>
	public UIItemStorage storage;

	/// <summary>
	/// Observed slot number within the item storage component.
	/// </summary>
	public int slot;

	/// <summary>
	/// Item that's currently being observed should be retrieved from the item storage component.
	/// </summary>
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replacing the observed item means swapping what's in the item storage.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the item itself is returned as the old one, so the caller keeps what it
		// offered.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
