/// <summary>
/// Shared enums: the flag a Collectable stands for and the kind of a KTPeople.
/// </summary>
public static class Constants {

	public enum CollectableType {
		kCollectableNone,
		kCollectableBritan,
		kCollectableJapan,
		kCollectableNorway,
		kCollectableSweden,
		kCollectableUSA
	}

	public enum PeopleType {
		kPeopleCivilian,
		kPeoplePolice
	}
}
