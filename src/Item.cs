/// <summary>
/// An item of the Database. A save stores a copy inside each SlotData.
/// </summary>
[System.Serializable]
public class Item
{
    public int itemIndex;
    public string itemName;
    public int itemValue;
    public ABILITY itemAbility;
    public int abilityValue;
    public ITEMTYPE itemType;
    public string itemImage;

    public Item(int _index, string _itemName, int _itemValue, ABILITY _itemAbility, int _abilityValue, ITEMTYPE _itemType, string _image)
    {
        itemIndex = _index;
        itemName = _itemName;
        itemValue = _itemValue;
        itemAbility = _itemAbility;
        abilityValue = _abilityValue;
        itemType = _itemType;
        itemImage = _image;
    }
}

public enum ABILITY {
    NONE = 0
}

public enum ITEMTYPE {
    NONE = 0
}
