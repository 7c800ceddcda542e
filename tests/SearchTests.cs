/*
 * Opens the meadow through the Search helper, advances scene time and checks what the search
 * produces: drops with their log lines and sounds, misses, the pause during battle, leaving the
 * meadow, traps and their cost, the meadow tutorials, and the map's music track.
 */
using UnityEngine;
using Xunit;

public class SearchTests : SceneTest
{
    [Fact]
    public void SearchSpawnsDropAndLogsLine()
    {
        // This table holds item 0 at 100 and -1 for no required item, so every roll yields an
        // Apple.
        Search(new SearchProcess.DropTable(0, 100, -1));
        Assert.True(s.detailPopup.searchUi.activeSelf);
        Assert.Equal(GAMESTATE.DETAILEMAP, s.gameData.stateData.gameState);
        Assert.Equal(BGSOUND.MEADOW, GlobalData.bgSound);

        // 2.1 s is enough for the first search roll.
        GameScene.Run(2.1f);
        DropItem drop = Assert.Single(Panel<DropItem>());
        Assert.Equal(0, drop.dropItemIndex);
        Assert.True(drop.isFixed);
        Assert.Equal("<color=#ff0000>[Apple]</color> found.", LastLog());
        Assert.Equal(EFFECTSOUND.ITEMFIND, GlobalData.effectSound);
    }

    [Theory]
    [InlineData(1000, -1, false, "Something glitters between the rocks.", null)]
    [InlineData(3, 2, false, "With a shovel you could dig something up here.", false)]
    [InlineData(3, 2, true, "<color=#ff0000>[Gem]</color> found.", true)]
    public void RollDecidesWhatAppears(int _itemIndex, int _fixItemIndex, bool _isInstalled, string _log, bool? _isFixed)
    {
        if (_isInstalled)
        {
            // Slot 1 holds index 2 (Shovel), the item this drop table requires.
            s.gameData.installSlot[1] = new SlotData(1, _fixItemIndex, 1, null);
        }
        // Three cases follow. Index 1000 is not in the database, so the roll only logs a glitter.
        // A Gem that needs a Shovel, with none installed, comes as a hint drop that is not fixed.
        // With the Shovel installed, the Gem is found as a fixed drop.
        Search(new SearchProcess.DropTable(_itemIndex, 100, _fixItemIndex));
        GameScene.Run(2.1f);

        Assert.Equal(_log, LastLog());
        if (_isFixed == null)
        {
            Assert.Empty(Panel<DropItem>());
            return;
        }
        DropItem drop = Assert.Single(Panel<DropItem>());
        Assert.Equal(_isFixed, drop.isFixed);
        // Both tool cases show the drop's third child.
        Assert.True(drop.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void NothingAppearsOnAMissOrDuringABattle()
    {
        Search();
        GameScene.Run(2.1f);
        Assert.Equal("You found nothing.\n", s.zoneText.text.text);

        s.meadow.SetDropTable(new() { new SearchProcess.DropTable(0, 100, -1) });
        // During a battle 6 s of rolls add no drop and no log line.
        Battle(true);
        GameScene.Run(6);
        Assert.Empty(s.dropPanel.transform);
        Assert.Equal("You found nothing.\n", s.zoneText.text.text);
    }

    [Fact]
    public void LeavingClearsPanelAndReturnsToWorldMap()
    {
        Search(new SearchProcess.DropTable(0, 100, -1));
        GameScene.Run(2.1f);
        s.meadow.gameObject.SetActive(false);
        // A zero-length frame is enough to clear the panel, hide the search UI and go back to the
        // world map with its music.
        Host.RunFrame(0);

        Assert.Empty(s.dropPanel.transform);
        Assert.False(s.detailPopup.searchUi.activeSelf);
        Assert.Equal(GAMESTATE.WORLDMAP, s.gameData.stateData.gameState);
        Assert.Equal(BGSOUND.WORLDMAP, GlobalData.bgSound);
    }

    [Fact]
    public void TrapSpringsOnceAfterTenSecondsOutsideBattle()
    {
        Search();
        // A trap has appeared by 7.1 s even with an empty drop table.
        GameScene.Run(7.1f);
        Assert.Equal("A trap appeared!", LastLog());
        TrapItemController trap = Assert.Single(Panel<TrapItemController>());

        GameScene.Run(5);
        Battle(true);
        // The 12 s in battle cost no life, so the trap's ten seconds only count outside a battle.
        GameScene.Run(12);
        Assert.Equal(100, s.gameData.playData.life);

        Battle(false);
        GameScene.Run(6);
        // Another 6 s outside battle makes more than ten seconds in all. The trap springs once:
        // life goes from 100 to 90, stamina to 95, the counter to 1/3, and the trap is removed.
        Assert.Equal(90, s.gameData.playData.life);
        Assert.Equal(95, s.gameData.playData.stamina);
        Assert.Equal("1/3", s.gameUiManager.trapText.text);
        Assert.Null(trap.transform.parent);
    }

    [Fact]
    public void TappedTrapCostsNothingEvenJustBeforeTenSeconds()
    {
        Search();
        GameScene.Run(7.1f);
        TrapItemController trap = Assert.Single(Panel<TrapItemController>());
        // A tap at 9.75 s, just before the trap springs, removes it with no damage, and the
        // counter stays at 0/3.
        GameScene.Run(9.75f);
        trap.OnPointerClick(null);
        GameScene.Run(1);

        Assert.Null(trap.transform.parent);
        Assert.Equal(100, s.gameData.playData.life);
        Assert.Equal("0/3", s.gameUiManager.trapText.text);
    }

    [Fact]
    public void MeadowTutorialsShowOnce()
    {
        Search();
        Assert.Equal("You are searching the area. Tap an item to put it in the bag.", s.tutorialManager.tutorialText.text);
        Assert.True(s.gameData.isTutorialAlert);
        s.meadow.gameObject.SetActive(false);
        Assert.Equal("The search is over. Move on from the world map.", s.tutorialManager.tutorialText.text);

        s.tutorialManager.tutorialText.gameObject.SetActive(false);
        // Going into the meadow again after the tutorial is hidden does not show it a second time.
        s.meadow.gameObject.SetActive(true);
        Assert.False(s.tutorialManager.tutorialText.gameObject.activeSelf);
    }

    [Fact]
    public void PlaySoundPicksTheMapsTrack()
    {
        s.meadow.mapName = DETAILMAP.CRASHEDPLANE;
        s.meadow.PlaySound();
        // CRASHEDPLANE plays the CAVEIN track.
        Assert.Equal(BGSOUND.CAVEIN, GlobalData.bgSound);
    }
}
