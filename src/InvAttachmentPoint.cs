using UnityEngine;

/// <summary>
/// Point on a model where the prefab of an equipped item gets attached.
/// </summary>
[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Equipment slot this attachment point is used for.
	/// </summary>
	public InvBaseItem.Slot slot;

	/// <summary>
	/// The source prefab is remembered so that repeated Attach calls with the same prefab can be
	/// detected.
	/// </summary>
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach an instance of the given prefab, replacing the previous one.
	/// </summary>
	public GameObject Attach (GameObject prefab)
	{
		// The same prefab again keeps the existing instance. A null prefab removes it and returns
		// null.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Remove the previous instance
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				// Create the new instance at this point
				Transform parent = transform;
				mChild = Instantiate(mPrefab, parent.position, parent.rotation) as GameObject;

				// Parent it to this point and reset its local transform
				Transform child = mChild.transform;
				// Parented and reset locally so the instance follows this point. Its scale becomes
				// one regardless of the prefab's own.
				child.parent = parent;
				child.localPosition = Vector3.zero;
				child.localRotation = Quaternion.identity;
				child.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
