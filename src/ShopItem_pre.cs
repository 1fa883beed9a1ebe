using UnityEngine;

/// <summary>
/// One coin pack row of the store (ShopNew2_pre's Item1..Item6). Its buy button buys the pack at
/// the row's one-based index, the index the store's data uses.
/// </summary>
public class ShopItem_pre : ViewBase
{
    public int ItemIndex;

    void OnClickBuy()
    {
        ShopNew2_pre shop = GetComponentInParent<ShopNew2_pre>();
        if (shop == null)
        {
            return;
        }
        int index = ItemIndex;
        // A row left at 0 takes its index from the store field that holds it.
        if (index <= 0)
        {
            ShopItem_pre[] items = { shop.Item1, shop.Item2, shop.Item3, shop.Item4, shop.Item5, shop.Item6 };
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] == this)
                {
                    index = i + 1;
                }
            }
        }
        if (index > 0)
        {
            shop.gameObject.SendMessage("OnSelItem", index);
        }
    }
}
