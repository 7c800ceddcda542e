/*
 * Parent object for a search's drop items and traps. It instantiates them at random local
 * positions and passes their requests on to the bag inventory, game UI, ad manager and alert
 * manager; the children reach those only through transform.parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropItemController : MonoBehaviour {
    public Inventory bagInventory;
    public Transform dropItem;
    public Transform trap;
    public GameUiManager gameUiManager;
    public AdmobManager admobManager;
    public AlertManager alertManager;   

    public void CreateTrap(int _trapNum)
    {
        Transform newTrap = Instantiate(trap);
        newTrap.name = "Item" + _trapNum;
        newTrap.transform.SetParent(this.transform);
        newTrap.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // x falls in 0..799 and y in -350..349, because the int overload of Random.Range excludes
        // its maximum.
        newTrap.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(0, 800), Random.Range(-350, 350), 0);
    }

    public void CreateDropItem(int _itemNum, bool _isFixItem, int _itemIndex, bool _isRare)
    {        
        Transform newItem = Instantiate(dropItem);
        newItem.name = "Item" + _itemNum;
        newItem.transform.SetParent(this.transform);
        newItem.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Only fixed items get a sprite, from Resources/item plus
        // Database.instance.items[_itemIndex].itemImage; non-fixed items keep the prefab's image.
        if (_isFixItem)
        {
            newItem.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("item/" + Database.instance.items[_itemIndex].itemImage);
        }
        newItem.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(0, 800), Random.Range(-350, 350), 0);
        newItem.GetComponent<DropItem>().dropItemIndex = _itemIndex;
        newItem.GetComponent<DropItem>().isFixed = _isFixItem;
        if (_isRare)
        {
            newItem.GetChild(2).gameObject.SetActive(true);
        }
    }

    public void DeleteAllDropItem()
    {
        // Destroy takes effect after the current frame, so the loop visits every child, traps
        // included.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public bool IsBagItem(int _itemIndex)
    {
        // Checks whether one unit of the item fits in the bag; DropItem calls this before
        // AddBagItem and shows the bag-full alert when it returns false.
        return bagInventory.IsAddItem(_itemIndex, 1);
    }

    public void AddBagItem(int _itemIndex)
    {
        bagInventory.AddItem(_itemIndex, 1);
        // Picking up item 213 also adds 1 to logData.hobby1, which is saved with the game.
        if (_itemIndex == 213)
        {
            GameData.instance.logData.hobby1 += 1;
        }
    }

    public void ShowBagFullAlert()
    {
        alertManager.ShowNormalOkAlert(1);
    }

    public void ShowBagAnimation()
    {
        gameUiManager.ShowBagAnimation();
    }

    public void AddTrap()
    {
        gameUiManager.AddTrap();
    }

    public void ShowInterstitial()
    {
        admobManager.ShowInterstitial();
    }

    public Vector3 GetBagIconPosition()
    {
        return gameUiManager.GetBagIconPosition();
    }
}
