/*
 * Runs a search on one detail map while its object is enabled. OnEnable switches to the detail-map
 * state, opens the search UI and starts GameTimer with this map's search, monster and trap
 * intervals. Each frame, Update polls GameTimer for a search tick, a trap tick and, outside
 * battle, a monster tick. A search tick rolls dropList for an item, a hint or nothing; a monster
 * tick rolls monsterList to start a battle. When GameTimer reports the battle over, queued battle
 * drops are spawned. All spawning and text goes through the parent's DetailPopupController, and
 * OnDisable removes the UI and items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SearchProcess : MonoBehaviour {
    [Serializable]
    public class MonsterTable
    {
        public int monsterNum;
        public int monsterPercent;
        public MonsterTable(int _monsterNum, int _monsterPercent)
        {
            monsterNum = _monsterNum;
            monsterPercent = _monsterPercent;
        }
    }

    [Serializable]
    public class DropTable
    {
        public int itemIndex;
        public int dropPercent;
        public int fixItemIndex;
        public DropTable(int _itemIndex, int _dropPercent, int _fixItemIndex)
        {
            itemIndex = _itemIndex;
            dropPercent = _dropPercent;
            fixItemIndex = _fixItemIndex;
        }
    }

    public DETAILMAP mapName;
    public int searchInterval;
    public int monsterInterval;
    public int trapInterval;
    public int trapCount;
    public int trapState1;
    public int trapState2;
    public List<DropTable> dropList;
    /// <summary>
    /// Numbers created items and traps for their object names, starting at 1; it resets on each
    /// enable.
    /// </summary>
    private int searchCount;
    public List<MonsterTable> monsterList;
    // Use this for initialization
    void OnEnable()
    {
        GameData.instance.stateData.gameState = GAMESTATE.DETAILEMAP;
        searchCount = 0;
        GameData.instance.stateData.isBattle = false;
        transform.parent.GetComponent<DetailPopupController>().OpenSearchUi(trapCount, trapState1, trapState2);

        GameTimer.instance.StartSearch(searchInterval, monsterInterval,trapInterval);
        
        if (mapName == DETAILMAP.MEADOW)
        {
            // MEADOW checks tutorial 10 on entry and tutorial 12 on exit.
            TutorialManager.instance.CheckTutorial(10);
        }

        PlaySound();
    }

    void OnDisable()
    {
        transform.parent.GetComponent<DetailPopupController>().CloseSearchUi();
        DeleteAllItem();
        GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;

        // Leaving the map returns to world-map music; PlaySound restores this map's music after
        // each battle.
        GlobalData.bgSound = BGSOUND.WORLDMAP;


        if (mapName == DETAILMAP.MEADOW)
        {
            TutorialManager.instance.CheckTutorial(12);
        }
    }

    // Update is called once per frame
    void Update () {
        if (GameTimer.instance.GetSearchItem())
        {
            // A search tick and a trap tick can both fire in one frame, and each gets the next
            // number.
            CreateSearchItem(searchCount + 1, false);
            searchCount++;
        }

        if (GameTimer.instance.GetTrap())
        {
            CreateSearchItem(searchCount + 1, true);
            searchCount++;
        }

        // GetMonster is not polled during a battle, only the end of the battle.
        if (GameData.instance.stateData.isBattle)
        {
            CheckBattleEnd();
        }
        else
        {                      
            if (GameTimer.instance.GetMonster())
            {
                CheckBattleStart();
            }
        }
    }

    private void CreateSearchItem(int _itemNum, bool isTrap)
    {
        // No item or trap appears during a battle; the tick is lost, although Update still
        // advances searchCount.
        if (GameData.instance.stateData.isBattle)
        {
            return;
        }

        int nDropItem = -1;
        int nPercentSum = 0;
        // Cumulative pick over a 0..99 roll. With percents 30 and 50, rolls 0–29 choose the first
        // entry, 30–79 the second, and 80–99 nothing, which shows text 144.
        int nRandom = UnityEngine.Random.Range(0, 100);
        bool isFixItem = true;
        bool isRare = false;
        if (isTrap)
        {
            transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingText(1, 145));
            transform.parent.GetComponent<DetailPopupController>().CreateTrap(_itemNum);
            GlobalData.effectSound = EFFECTSOUND.TRAPICON;
        }
        else
        {
            for (int i = 0; i < dropList.Count; i++)
            {
                if (nRandom >= nPercentSum && nRandom < nPercentSum + dropList[i].dropPercent)
                {
                    nDropItem = i;
                    break;
                }
                nPercentSum += dropList[i].dropPercent;
            }

            if (nDropItem == -1)
            {
                transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingText(1, 144));
                return;
            }
            // Hint ids only add localized hint text; no item is created.
            if (dropList[nDropItem].itemIndex >= 1000)
            {
                transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingTextHint(dropList[nDropItem].itemIndex));
                    GlobalData.effectSound = EFFECTSOUND.HINTGET;
                return;
            }

            if (dropList[nDropItem].fixItemIndex > -1)
            {
                // For rare entries, CheckInstallItem decides whether the real item appears.
                // Otherwise a non-fixed item is created, which on click just disappears, and the
                // hint for fixItemIndex is shown. The rare marker shows either way.
                isFixItem = transform.parent.GetComponent<DetailPopupController>().CheckInstallItem(dropList[nDropItem].fixItemIndex);
                isRare = true;
                GlobalData.effectSound = EFFECTSOUND.RAREFIND;
            }
            else
            {
                GlobalData.effectSound = EFFECTSOUND.ITEMFIND;
            }

            transform.parent.GetComponent<DetailPopupController>().CreateDropItem(_itemNum, isFixItem, dropList[nDropItem].itemIndex, isRare);
            if (isFixItem)
            {
                // The item's name in red, followed by localized text 146.
                transform.parent.GetComponent<DetailPopupController>().AddSearchText("<color=#ff0000>[" + Database.instance.items[dropList[nDropItem].itemIndex].itemName + "]</color>" + XmlManager.instance.GetLocalizingText(1, 146));
            }
            else
            {
                transform.parent.GetComponent<DetailPopupController>().AddSearchText(XmlManager.instance.GetLocalizingTextHint(dropList[nDropItem].fixItemIndex));
            }
        }
    }

    private void DeleteAllItem()
    {
        transform.parent.GetComponent<DetailPopupController>().DeleteAllDropItem();
    }

    public void SetBattleDropItem(int _itemIndex)
    {
        // The item index is also passed as the name number, so battle drops are named by item
        // index rather than by searchCount.
        transform.parent.GetComponent<DetailPopupController>().CreateDropItem(_itemIndex, true, _itemIndex, false);
        transform.parent.GetComponent<DetailPopupController>().AddSearchText("<color=#ff0000>[" + Database.instance.items[_itemIndex].itemName + "]</color>을 발견했다.");
    }

    private void CheckBattleStart()
    {
        int nMonster = -1;
        int nPercentSum = 0;

        if (GameData.instance.stateData.gamePopup == POPUP.SEARCH || GameData.instance.stateData.gamePopup == POPUP.BAG)
        {
            // Returning here leaves GameTimer's monster timer as it is, unlike a failed roll,
            // which calls SetMonsterTime.
            return;
        }

        int nRandom = UnityEngine.Random.Range(0, 100);
        // Same cumulative 0..99 roll as the drop table, but the result is the entry's monsterNum,
        // not its position.
        for (int i = 0; i < monsterList.Count; i++)
        {            
            if (nRandom >= nPercentSum && nRandom < nPercentSum + monsterList[i].monsterPercent)
            {
                nMonster = monsterList[i].monsterNum;
                break;
            }
            nPercentSum += monsterList[i].monsterPercent;
        }
        
        if (nMonster > -1)
        {
            transform.parent.GetComponent<DetailPopupController>().BattleStart(nMonster);
            // CheckBattleEnd waits for GameTimer.isBattle to become false, then clears
            // stateData.isBattle.
            GameTimer.instance.isBattle = true;
            GameData.instance.stateData.isBattle = true;
        }
        else
        {
            GameTimer.instance.SetMonsterTime();
        }
    }

    private void CheckBattleEnd()
    {
        if (GameTimer.instance.isBattle)
        {
            return;
        }

        for (int i = 0; i < GameData.instance.dropItems.Count; i++)
        {
            SetBattleDropItem(GameData.instance.dropItems[i].itemNum);
        }

        GameData.instance.dropItems.Clear();
        GameData.instance.stateData.isBattle = false;
        PlaySound();

    }

    public void SetDropTable(List<DropTable> _dropTable)
    {
        // Copied, so later changes to the caller's list don't affect this search; SetMonsterTable
        // does the same.
        dropList = new List<DropTable>(_dropTable);
    }

    public void SetMonsterTable(List<MonsterTable> _monsterTable)
    {
        monsterList = new List<MonsterTable>(_monsterTable);
    }

    //사운드 설정
    public void PlaySound()
    {
        //mapName/globalDAta bgsound를 변경
        switch (mapName)
        {
            // Every DETAILMAP value has a case; groups share a track, e.g. CANYON, JUNGLE and
            // HATCH all play BGSOUND.CANYON.
            case DETAILMAP.BASECAMP:
            case DETAILMAP.CAMP2:
                GlobalData.bgSound = BGSOUND.BASECAMP;
                break;
            case DETAILMAP.BEACH:
                GlobalData.bgSound = BGSOUND.BEACH;
                break;
            case DETAILMAP.CANYON:
            case DETAILMAP.JUNGLE:
            case DETAILMAP.HATCH:
                GlobalData.bgSound = BGSOUND.CANYON;
                break;
            case DETAILMAP.CAVEIN:
            case DETAILMAP.LAKE:
            case DETAILMAP.CRASHEDPLANE:
                GlobalData.bgSound = BGSOUND.CAVEIN;
                break;
            case DETAILMAP.CAVEINOUT:
                GlobalData.bgSound = BGSOUND.CAVEINOUT;
                break;
            case DETAILMAP.DEEPFOREST:
            case DETAILMAP.EMPTYFOREST:
            case DETAILMAP.SWAMP:
                GlobalData.bgSound = BGSOUND.DEEPFOREST;
                break;
            case DETAILMAP.MACHINE:
                GlobalData.bgSound = BGSOUND.MACHINE;
                break;
            case DETAILMAP.MEADOW:
            case DETAILMAP.FOREST:
            case DETAILMAP.CRATER:
            case DETAILMAP.TEMPLE:
            case DETAILMAP.SHRINE:
                GlobalData.bgSound = BGSOUND.MEADOW;
                break;
            case DETAILMAP.SEASHORE:
            case DETAILMAP.WRECK:
                GlobalData.bgSound = BGSOUND.SEASHORE;
                break;
            case DETAILMAP.TEMPLEOUT:
            case DETAILMAP.STONEPIT:
            case DETAILMAP.BRIDGE:
            case DETAILMAP.CLIFF:
            case DETAILMAP.SNOWMOUNTAIN:
                GlobalData.bgSound = BGSOUND.TEMPLEOUT;
                break;
            case DETAILMAP.VALLEY:
                GlobalData.bgSound = BGSOUND.VALLEY;
                break;
            case DETAILMAP.VOLCANO:
                GlobalData.bgSound = BGSOUND.VOLCANO;
                break;
            case DETAILMAP.WATERFALL:
                GlobalData.bgSound = BGSOUND.WATERFALL;
                break;
        }
    }
}
