/*
 * The Drop helper turns the search UI on, spawns one drop in the panel, runs a frame and returns
 * the newest DropItem. Bag writes each bag slot as index x count, and empty slots show as -1x0.
 * The tests tap drops and then check the bag, the sound, the alert and whether the panel empties.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DropTests : SceneTest
{
    private DropItem Drop(int _itemIndex, bool _isFixed = true)
    {
        s.detailPopup.searchUi.SetActive(true);
        s.dropPanel.CreateDropItem(1, _isFixed, _itemIndex, false);
        // One frame at 30 fps lets the new drop set itself up before the test uses it.
        Host.RunFrame(1 / 30f);
        return Panel<DropItem>().Last();
    }

    private string Bag()
    {
        return string.Join(",", s.bag.GetInvenList().Select(slot => slot.itemIndex + "x" + slot.itemCount));
    }

    [Fact]
    public void TappedDropFliesToBag()
    {
        DropItem drop = Drop(0);
        drop.OnPointerClick(null);
        // The bag has three slots, and the tapped Apple fills only the first one.
        Assert.Equal("0x1,-1x0,-1x0", Bag());
        Assert.Equal("Apple", s.bag.GetInvenList()[0].item.itemName);
        Assert.Equal(EFFECTSOUND.ITEMGET, GlobalData.effectSound);
        // On the tap the first child hides at once. Then after 0.5 s the drop has left the panel
        // and the bag icon shows BagGet.
        Assert.False(drop.transform.GetChild(0).gameObject.activeSelf);

        GameScene.Run(0.5f);
        Assert.Equal("BagGet", s.gameUiManager.bagIcon.state);
        Assert.Empty(s.dropPanel.transform);
    }

    [Fact]
    public void FullBagShowsAlertAndSameItemStacks()
    {
        s.bag.AddItem(0, 1);
        s.bag.AddItem(1, 1);
        s.bag.AddItem(2, 1);
        // Three different items fill all three slots, so a fourth kind is refused with an alert
        // and stays in the panel.
        Drop(3).OnPointerClick(null);
        Assert.Equal("The bag is full.", s.alertManager.okAlert.text);
        Assert.True(s.alertManager.okAlert.gameObject.activeSelf);
        Assert.Single(Panel<DropItem>());

        // A kind already in the bag stacks even when the bag is full, and slot 0 goes to a count
        // of 2.
        Drop(0).OnPointerClick(null);
        Assert.Equal("0x2,1x1,2x1", Bag());
    }

    [Fact]
    public void SpecialDropsOnTap()
    {
        // This adds items up to index 213 so the special indexes below exist.
        for (int i = s.database.items.Count; i <= 213; i++)
        {
            s.database.AddItem(i, "Item" + i, 1, ABILITY.NONE, 0, ITEMTYPE.NONE, "item" + i);
        }
        Drop(184).OnPointerClick(null);
        Assert.Equal(1, s.admobManager.interstitialCount);

        // Item 213 raises hobby1 and still goes into the bag.
        Drop(213).OnPointerClick(null);
        Assert.Equal(1, s.gameData.logData.hobby1);
        Assert.Equal("213x1,-1x0,-1x0", Bag());

        // A drop that is not fixed plays QUESTIONGET on a tap. Within 1 s it leaves the panel and
        // adds nothing to the bag.
        Drop(3, false).OnPointerClick(null);
        Assert.Equal(EFFECTSOUND.QUESTIONGET, GlobalData.effectSound);
        GameScene.Run(1);
        Assert.Empty(s.dropPanel.transform);
        Assert.Equal("213x1,-1x0,-1x0", Bag());
    }
}
