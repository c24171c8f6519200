/// <summary>
/// Row of the VIP shop tab: the same data and buy button as ItemShop on a taller prefab.
/// </summary>
public class ItemShopVip : ItemShop {
}
