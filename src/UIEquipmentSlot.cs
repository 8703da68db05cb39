using UnityEngine;

/// <summary>
/// Slot that can be found within the equipment window.
/// </summary>
[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Equipment component that contains all equipped items.
	/// </summary>
	public InvEquipment equipment;

	/// <summary>
	/// Which specific equipment slot will this script be observing?
	/// </summary>
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item that's currently being observed should be retrieved from the equipment.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replacing the observed item means swapping what's in the equipment.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the item itself is returned as the old one, so the caller keeps what
		// it offered.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
