using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of item slots: the bag, a storage or the gear. slotCount is set in the scene.
/// </summary>
public class Inventory : MonoBehaviour {
    public int slotCount;
    private List<SlotData> slots = new List<SlotData>();

    /// <summary>
    /// Empties every slot: item index -1, count 0, no item.
    /// </summary>
    public void InitSlot()
    {
        slots = new List<SlotData>();
        for (int i = 0; i < slotCount; i++)
        {
            slots.Add(new SlotData(i, -1, 0, null));
        }
    }

    public void InitGearSlot()
    {
        InitSlot();
    }

    /// <summary>
    /// True when a slot already holds the item or an empty slot is left.
    /// </summary>
    public bool IsAddItem(int _itemIndex, int _count)
    {
        return FindSlot(_itemIndex) != null || FindSlot(-1) != null;
    }

    public void AddItem(int _itemIndex, int _count)
    {
        SlotData slot = FindSlot(_itemIndex);
        if (slot == null)
        {
            slot = FindSlot(-1);
            slot.itemIndex = _itemIndex;
            slot.item = Database.instance.items[_itemIndex];
        }
        slot.itemCount += _count;
    }

    private SlotData FindSlot(int _itemIndex)
    {
        return slots.Find(slot => slot.itemIndex == _itemIndex);
    }

    public List<SlotData> GetInvenList()
    {
        return slots;
    }

    public void SetInvenList(List<SlotData> _slots)
    {
        slots = _slots;
    }
}
