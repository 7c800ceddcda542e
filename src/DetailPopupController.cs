using UnityEngine;

/// <summary>
/// The detail map popup. Its SearchProcess children call into it for the search UI, the zone log, the
/// drops on the panel and battles.
/// </summary>
public class DetailPopupController : MonoBehaviour {
    public GameObject searchUi;
    public ZoneTextController zoneText;
    public DropItemController dropItemController;
    public GameUiManager gameUiManager;
    public BattleController battleController;

    public void OpenSearchUi(int _trapCount, int _trapState1, int _trapState2)
    {
        searchUi.SetActive(true);
        zoneText.ResetString();
        gameUiManager.SetTrapState(_trapCount, _trapState1, _trapState2);
    }

    public void CloseSearchUi()
    {
        searchUi.SetActive(false);
    }

    public void AddSearchText(string _text)
    {
        zoneText.AddString(_text);
    }

    public void CreateTrap(int _trapNum)
    {
        dropItemController.CreateTrap(_trapNum);
    }

    public void CreateDropItem(int _itemNum, bool _isFixItem, int _itemIndex, bool _isRare)
    {
        dropItemController.CreateDropItem(_itemNum, _isFixItem, _itemIndex, _isRare);
    }

    public void DeleteAllDropItem()
    {
        dropItemController.DeleteAllDropItem();
    }

    /// <summary>
    /// True when an install slot holds the item.
    /// </summary>
    public bool CheckInstallItem(int _itemIndex)
    {
        foreach (SlotData slot in GameData.instance.installSlot)
        {
            if (slot.itemIndex == _itemIndex)
            {
                return true;
            }
        }
        return false;
    }

    public void BattleStart(int _monster)
    {
        battleController.BattleStart(_monster);
    }
}
