/*
 * Checks the file manager's saves. One test fills every saved container and value, saves, rebuilds
 * the scene with isLoadGame set and compares what comes back. Other tests cover a missing save,
 * the options round trip with delete, saving when the app pauses, and reading a resource file.
 * Held lists only the filled slots, each as item name followed by count.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    private static string Held(Inventory _inventory)
    {
        return string.Join(",", _inventory.GetInvenList().Where(slot => slot.item != null).Select(slot => slot.item.itemName + slot.itemCount));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SaveThenLoadRestoresTheGame(bool _isGooglePlay)
    {
        // When isGooglePlay is true, no save.json is written; the theory runs both paths.
        GlobalData.isGooglePlay = _isGooglePlay;
        s.bag.AddItem(0, 2);
        s.fileManager.storage1.AddItem(1, 1);
        s.fileManager.storage2.AddItem(2, 1);
        s.fileManager.storage3.AddItem(3, 1);
        s.fileManager.gear.AddItem(4, 1);
        s.gameData.installSlot[0] = new SlotData(0, 2, 1, s.database.items[2]);
        s.gameData.gameBuff.Add(new GameBuff(ABILITY.NONE, 30));
        s.gameData.tutorial[10] = true;
        s.gameData.logData.hobby1 = 3;
        s.gameData.endingState = 2;
        s.gameData.playData.life = 55;
        // The game is saved mid-battle, on the detail map, with the bag popup open. After loading
        // it comes back on the world map with no popup and no battle.
        s.gameData.stateData = new StateData { gameState = GAMESTATE.DETAILEMAP, gamePopup = POPUP.BAG, isBattle = true };
        GameTimer.instance.playTime = 77;
        s.fileManager.SaveJsonFile();
        Assert.Equal(!_isGooglePlay, File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));

        GlobalData.isSaveData = false;
        // After a save, isLoadOption reports it by setting isSaveData back to true.
        Assert.True(s.fileManager.isLoadOption());
        Assert.True(GlobalData.isSaveData);

        GlobalData.isLoadGame = true;
        // With isLoadGame set, Build loads the save instead of starting fresh, and s now points at
        // the new scene.
        s = GameScene.Build();
        // Items 0 to 4 are Apple, Branch, Shovel, Gem and Meat, one per container.
        Assert.Equal("Apple2", Held(s.bag));
        Assert.Equal("Branch1", Held(s.fileManager.storage1));
        Assert.Equal("Shovel1", Held(s.fileManager.storage2));
        Assert.Equal("Gem1", Held(s.fileManager.storage3));
        Assert.Equal("Meat1", Held(s.fileManager.gear));
        Assert.Equal("Shovel", s.gameData.installSlot[0].item.itemName);
        Assert.Equal(30, Assert.Single(s.gameData.gameBuff).buffTime);
        Assert.True(s.gameData.tutorial[10]);
        Assert.Equal(3, s.gameData.logData.hobby1);
        Assert.Equal(2, s.gameData.endingState);
        Assert.Equal(77, GameTimer.instance.playTime);
        // The loaded life also shows in the UI text.
        Assert.Equal("55", s.gameUiManager.lifeText.text);
        Assert.Equal(GAMESTATE.WORLDMAP, s.gameData.stateData.gameState);
        Assert.Equal(POPUP.NONE, s.gameData.stateData.gamePopup);
        Assert.False(s.gameData.stateData.isBattle);
    }

    [Fact]
    public void MissingSaveLeavesTheGameAsItWas()
    {
        s.bag.AddItem(0, 1);
        s.gameData.playData.life = 55;
        // With no save.json, LoadFile changes neither the bag nor life.
        s.fileManager.LoadFile();
        Assert.Equal("Apple1", Held(s.bag));
        Assert.Equal(55, s.gameData.playData.life);
        Assert.False(s.fileManager.isLoadOption());
    }

    [Fact]
    public void OptionsRoundTripAndDeleteClearsTheSaveFlag()
    {
        GlobalData.language = LANGUAGE.KOREAN;
        GlobalData.isMusic = true;
        GlobalData.isEffect = true;
        GlobalData.gold = 300;
        GlobalData.isSaveData = true;
        // The globals are changed after saving, so the check below can only pass if isLoadOption
        // reads the stored values back.
        s.fileManager.SaveOption();
        GlobalData.language = LANGUAGE.ENGLISH;
        GlobalData.isMusic = GlobalData.isEffect = false;
        GlobalData.gold = 0;

        Assert.True(s.fileManager.isLoadOption());
        Assert.Equal(LANGUAGE.KOREAN, GlobalData.language);
        Assert.True(GlobalData.isMusic && GlobalData.isEffect && GlobalData.isSaveData);
        Assert.Equal(300, GlobalData.gold);

        s.fileManager.DeleteSaveFile();
        GlobalData.isSaveData = true;
        // After DeleteSaveFile, isLoadOption turns isSaveData off even though it was set to true.
        s.fileManager.isLoadOption();
        Assert.False(GlobalData.isSaveData);
    }

    [Fact]
    public void PausingSaves()
    {
        s.fileManager.gameObject.SendMessage("OnApplicationPause", false);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));
        // Only a pause with true writes save.json; the resume with false does not.
        s.fileManager.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));
    }

    [Fact]
    public void LoadJsonFromFileReadsResources()
    {
        // With the true flag, the file is read from resources, here the localization table.
        Assert.Contains("ENGLISH=\"The bag is full.\"", FileManager.LoadJsonFromFile("localizing.json", true));
    }
}
