/// <summary>
/// Three kinds of store item; SingleUse is first, so the default value.
/// </summary>
public enum StoreItemType {
	SingleUse,
	OneTimePurchase,
	Upgradable
}
