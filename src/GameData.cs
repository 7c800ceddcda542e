/*
 * Defines the enums and serializable records that make up a game state, plus the GameData
 * component that holds the live copy. StateData, CampData, PlayData, LogData and the install-slot,
 * buff and tutorial collections are what FileManager writes into a save. dropItems collects battle
 * drops, which SearchProcess turns into clickable items when a battle ends. JsonUtility stores
 * enums as integers, so the explicit starting values below are what appear in save files.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts at 1 and rises by one per value: AM01 is 1 and PM10 is 8.
/// </summary>
public enum HOUR {
    AM01 = 1,
    AM04,
    AM07,
    AM10,
    PM01,
    PM04,
    PM07,
    PM10
}

/// <summary>
/// THUR is 1, counting up to WED as 7.
/// </summary>
public enum DAY {
    THUR = 1,
    FRI,
    SAT,
    SUN,
    MON,
    TUE,
    WED
}

public enum UFO {
    NONE = 0,
    NORMAL,
    HARD,
    CLEAR
}

public enum ENDING {
    NONE = 0,
    NORMAL,
    TRUE
}

public enum NEWITEM {
    NONE = 0,
    OPEN,
    READ
}

public enum WEATHER {
	SUNNY = 1,
	CLOUDY,
	RAINY,
	SNOWY,
    STORM
}

public enum DAYNIGHT {
    DAY = 0,
    NIGHT
}

/// <summary>
/// SearchProcess sets gameState and isBattle as a search starts and ends, and FileManager resets
/// gameState, gamePopup and isBattle after a load.
/// </summary>
[System.Serializable]
public class StateData
{
	public GAMESTATE gameState;
    public DETAILMAP playerLocal;
	public POPUP gamePopup;
	public WEATHER weather;
    public float temperature;
    /// <summary>
    /// True from CheckBattleStart until CheckBattleEnd sees that GameTimer's battle has finished.
    /// </summary>
    public bool isBattle;
    public int ufoTime;
}

[System.Serializable]
public class CampData
{
    public int badLevel;
    public int ovenLevel;
    public int hobbyLevel;
    public int sewingLevel;
    public int worktableLevel;
    public int storageLevel;
}

[System.Serializable]
public class PlayData
{
    public int mental;
    public int hunger;
    public int stamina;
    public int life;
    public int attack;
    public float atkSpeed;
    public int defence;
    public int move;
    public float search;
    public bool isSleep;
}

[System.Serializable]
public class BattleDropItem
{
    public int itemNum;
    public BattleDropItem(int _itemNum)
    {
        itemNum = _itemNum;
    }
}

[System.Serializable]
public class SlotData
{
    /// <summary>
    /// For install slots, GameData.Awake sets slotNumber to the array index.
    /// </summary>
    public int slotNumber;
    public int itemIndex;
    public int itemCount;
    public Item item;
    public SlotData(int _slotNumber, int _itemIndex, int _itemCount, Item _item)
    {
        slotNumber = _slotNumber;
        itemIndex = _itemIndex;
        itemCount = _itemCount;
        item = _item;
    }
}
[System.Serializable]
public class MaterialItem
{
    public int itemIndex;
    public int itemCount;
    public MaterialItem(int _itemIndex, int _itemCount)
    {
        itemIndex = _itemIndex;
        itemCount = _itemCount;
    }
}



[System.Serializable]
public class UpgradeLevel
{
    public POPUP popupIndex;
    public int upgradeLevel;
    public List<MaterialItem> itemList;
    public UpgradeLevel(POPUP _popupIndex, int _upgradeLevel, List<MaterialItem> _itemList)
    {
        popupIndex = _popupIndex;
        upgradeLevel = _upgradeLevel;
        // The material list is copied, so later changes to the caller's list don't alter this
        // entry; MakeItem does the same.
        itemList = new List<MaterialItem>(_itemList);
    }
}

[System.Serializable]
public class MakeItem
{
    public POPUP popupIndex;
    public int openLevel;
    public int makeItem;
    public List<MaterialItem> itemList;
    public MakeItem(POPUP _popupIndex, int _openLevel, int _makeItem, List<MaterialItem> _itemList)
    {
        popupIndex = _popupIndex;
        openLevel = _openLevel;
        makeItem = _makeItem;
        itemList = new List<MaterialItem>(_itemList);
    }
}

[System.Serializable]
public class GameBuff
{
    public ABILITY buff;
    public int buffTime;
    public GameBuff(ABILITY _buff, int _buffTime)
    {
        buff = _buff;
        buffTime = _buffTime;
    }
}

/// <summary>
/// Counters saved with the game; DropItemController adds 1 to hobby1 each time item 213 goes into
/// the bag.
/// </summary>
[System.Serializable]
public class LogData
{
    //0 : 다운로드, 1: 해바라기, 2: 장미, 3: 국화, 4: 백금국화
    public int hobby1;
    //0 : 구매 안함, 1: 구매
    public int hobby2;
}

/// <summary>
/// SearchProcess switches to DETAILEMAP in OnEnable and back to WORLDMAP in OnDisable.
/// </summary>
public enum GAMESTATE {
    WORLDMAP = 0,
    DETAILEMAP
}

/// <summary>
/// While SEARCH or BAG is open, CheckBattleStart returns before rolling for a monster.
/// </summary>
public enum POPUP {
    NONE = 0,
    SEARCH,
    BAG
}

/// <summary>
/// SearchProcess.PlaySound maps each of these values to a background track, with several maps
/// sharing one.
/// </summary>
public enum DETAILMAP {
    BASECAMP = 0,
    CAMP2,
    BEACH,
    CANYON,
    JUNGLE,
    HATCH,
    CAVEIN,
    LAKE,
    CRASHEDPLANE,
    CAVEINOUT,
    DEEPFOREST,
    EMPTYFOREST,
    SWAMP,
    MACHINE,
    MEADOW,
    FOREST,
    CRATER,
    TEMPLE,
    SHRINE,
    SEASHORE,
    WRECK,
    TEMPLEOUT,
    STONEPIT,
    BRIDGE,
    CLIFF,
    SNOWMOUNTAIN,
    VALLEY,
    VOLCANO,
    WATERFALL
}

/// <summary>
/// The running game's data, which FileManager saves and loads. instance is set in Awake.
/// </summary>
public class GameData : MonoBehaviour {
    public static GameData instance;

    public StateData stateData = new StateData();
    public CampData campData = new CampData();
    public PlayData playData = new PlayData();
    /// <summary>
    /// Fixed at four entries; FileManager writes loaded slots back by position.
    /// </summary>
    public SlotData[] installSlot = new SlotData[4];
    public List<GameBuff> gameBuff = new List<GameBuff>();
    public LogData logData = new LogData();
    /// <summary>
    /// Thirteen tutorial flags, overwritten by position when a save is loaded.
    /// </summary>
    public bool[] tutorial = new bool[13];
    public int endingState;
    public bool isTutorialAlert;
    /// <summary>
    /// SearchProcess.CheckBattleEnd turns each entry into a drop item and then clears the list.
    /// </summary>
    public List<BattleDropItem> dropItems = new List<BattleDropItem>();

    void Awake()
    {
        instance = this;
        // Install slots start empty, with item index -1.
        for (int i = 0; i < installSlot.Length; i++)
        {
            installSlot[i] = new SlotData(i, -1, 0, null);
        }
    }
}
