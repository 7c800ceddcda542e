/*
 * Saves and restores the running game. SaveJsonFile copies GameData, the five inventories and
 * GameTimer's play time into a SaveFileData and serializes it with JsonUtility. It then writes the
 * JSON to persistentDataPath/save.json, or hands it to PlayCloudDataManager when
 * GlobalData.isGooglePlay is set. LoadFile reverses this, and InitData runs it at Start only when
 * GlobalData.isLoadGame is set, after the inventories' slots are initialized. Settings go through
 * a separate SaveOptionData in saveOption.json or the cloud's option slot, and the game is also
 * saved each time the application is paused.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// The serialized shape of a game save: GameData's installSlot and tutorial arrays are stored as
/// lists, and each inventory as its GetInvenList result.
/// </summary>
[System.Serializable]
public class SaveFileData
{
    public StateData stateData;
    public CampData campData;
    public PlayData playData;
    public List<SlotData> bag;
    public List<SlotData> storage1;
    public List<SlotData> storage2;
    public List<SlotData> storage3;
    public List<SlotData> gear;
    public List<SlotData> installSlot;
    public List<GameBuff> gameBuff;
    public LogData logData;
    public List<bool> tutorial;
    public bool isTutorialAlert;
    public long playTime;
    public int endingState;

}

/// <summary>
/// Settings kept apart from the game save; isSaveData records whether a game save has been made.
/// </summary>
[System.Serializable]
public class SaveOptionData
{
    public LANGUAGE language;
    public bool isSound;
    public bool isEffect;
    public int gold;
    public bool isSaveData;    
}

public class FileManager : MonoBehaviour {
    public GameUiManager gameUiManager;
    public Inventory bag;
    public Inventory storage1;
    public Inventory storage2;
    public Inventory storage3;
    public Inventory gear;

    void Start()
    {
        InitData();
    }

    public void InitData()
    {
        // Slots are set up before LoadFile runs, so the loaded lists are applied to freshly
        // initialized inventories.
        bag.InitSlot();
        storage1.InitSlot();
        storage2.InitSlot();
        storage3.InitSlot();
        gear.InitGearSlot();

        if (GlobalData.isLoadGame)
        {
            LoadFile();
            // After a load, the state is set to the world map with no popup, no battle and no
            // tutorial alert, whatever the save held, and the four status displays are refreshed.
            GameData.instance.stateData.gameState = GAMESTATE.WORLDMAP;
            GameData.instance.stateData.gamePopup = POPUP.NONE;
            GameData.instance.stateData.isBattle = false;
            GameData.instance.isTutorialAlert = false;
            GlobalData.bgSound = BGSOUND.WORLDMAP;
            gameUiManager.SetMental();
            gameUiManager.SetHunger();
            gameUiManager.SetStamina();
            gameUiManager.SetLife();
        }
    }

    public void SaveJsonFile()
    {
        SaveFileData saveGameData = new SaveFileData();
        // These four records are class objects and are assigned by reference. Install slots and
        // tutorial flags are copied into new lists, and buffs are rebuilt as new GameBuff objects.
        saveGameData.stateData = GameData.instance.stateData;
        saveGameData.campData = GameData.instance.campData;
        saveGameData.playData = GameData.instance.playData;
        saveGameData.bag = bag.GetInvenList();
        saveGameData.storage1 = storage1.GetInvenList();
        saveGameData.storage2 = storage2.GetInvenList();
        saveGameData.storage3 = storage3.GetInvenList();
        saveGameData.gear = gear.GetInvenList();
        saveGameData.installSlot = new List<SlotData>();
        for (int i = 0; i < GameData.instance.installSlot.Length; i++)
        {
            saveGameData.installSlot.Add(GameData.instance.installSlot[i]);
        }

        saveGameData.gameBuff = new List<GameBuff>();
        for (int i = 0; i < GameData.instance.gameBuff.Count; i++)
        {
            saveGameData.gameBuff.Add(new GameBuff(GameData.instance.gameBuff[i].buff, GameData.instance.gameBuff[i].buffTime));

        }
        
        saveGameData.logData = GameData.instance.logData;
        saveGameData.tutorial = new List<bool>();
        for (int i = 0; i < GameData.instance.tutorial.Length; i++)
        {
            saveGameData.tutorial.Add(GameData.instance.tutorial[i]);
        }
        saveGameData.playTime = GameTimer.instance.playTime;
        saveGameData.endingState = GameData.instance.endingState;

        string jsonData = JsonUtility.ToJson(saveGameData);

        // The same JSON goes to the local file or to the cloud; the false argument marks the game
        // save, where SaveOption passes true.
        if (GlobalData.isGooglePlay == false)
        {
            WriteJsonToExternalResource("save.json", jsonData);
        }
        else
        {
            PlayCloudDataManager.Instance.SaveToCloud(jsonData, false);
        }

        // The first save sets isSaveData and rewrites the options, so the flag survives a restart.
        if (GlobalData.isSaveData == false)
        {
            GlobalData.isSaveData = true;
            SaveOption();
        }
        Debug.Log("jsonString : " + jsonData);
    }

    public void DeleteSaveFile()
    {
        // Only the isSaveData flag is cleared and the options rewritten; isLoadOption later
        // restores that flag.
        if (GlobalData.isSaveData)
        {
            GlobalData.isSaveData = false;
            SaveOption();
        }


    }

    public void LoadFile()
    {
        string strLoadJson = null;

        if (GlobalData.isGooglePlay == false)
        {
            strLoadJson = LoadJsonFromFile("save.json", false);
        }
        else
        {
            // The callback takes the loaded text, or null when there is none.
            PlayCloudDataManager.Instance.LoadFromCloud(_data => strLoadJson = _data, false);
        }

        // With no data, everything stays as InitData's slot setup and GameData's defaults left it.
        if (strLoadJson == null)
        {
            Debug.Log("LoadFile Not Found!");
            return;
        }

        SaveFileData loadGameData = JsonUtility.FromJson<SaveFileData>(strLoadJson);
        GameData.instance.stateData = loadGameData.stateData;
        GameData.instance.campData = loadGameData.campData;
        GameData.instance.playData = loadGameData.playData;
        bag.SetInvenList(loadGameData.bag);
        storage1.SetInvenList(loadGameData.storage1);
        storage2.SetInvenList(loadGameData.storage2);
        storage3.SetInvenList(loadGameData.storage3);
        gear.SetInvenList(loadGameData.gear);
        // Install slots and tutorial flags are written back by position; any position past the
        // saved list keeps its current value.
        for (int i = 0; i < loadGameData.installSlot.Count; i++)
        {
            GameData.instance.installSlot[i] = loadGameData.installSlot[i];
        }
        // Loaded buffs are appended to GameData.gameBuff rather than replacing its contents.
        for (int i = 0; i < loadGameData.gameBuff.Count; i++)
        {
            GameData.instance.gameBuff.Add(new GameBuff(loadGameData.gameBuff[i].buff, loadGameData.gameBuff[i].buffTime));
        }

        GameData.instance.logData = loadGameData.logData;
        for (int i = 0; i < loadGameData.tutorial.Count; i++)
        {
            GameData.instance.tutorial[i] = loadGameData.tutorial[i];
        }
        GameTimer.instance.playTime = loadGameData.playTime;
        GameData.instance.endingState = loadGameData.endingState;

        Debug.Log("strLoadJson : " + strLoadJson);

    }

    public static string LoadJsonFromFile(string path, bool isResource)
    {
        if (isResource)
        {
            return LoadJsonAsResource(path);
        }
        return LoadJsonAsExternalResource(path);
    }

    public static string LoadJsonAsResource(string path)
    {
        // Resources.Load takes a path without an extension, so "save.json" becomes "save".
        string filePath = path.Replace(".json", string.Empty);
        TextAsset targetFile = Resources.Load<TextAsset>(filePath);
        return targetFile.text;
    }

    public static string LoadJsonAsExternalResource(string path)
    {
        path = Application.persistentDataPath + "/" + path;
        // A missing file gives null, which LoadFile and isLoadOption treat as no data.
        if (!File.Exists(path))
        {
            return null;
        }

        string jsonString = string.Empty;
        using (StreamReader stream = new StreamReader(path))
        {
            // ReadLine drops line breaks, so the lines are joined with no separator; ToJson
            // without pretty printing produces a single line.
            while (!stream.EndOfStream)
            {
                jsonString += stream.ReadLine();
            }
        }
        return jsonString;
    }

    public static void WriteJsonToExternalResource(string path, string content)
    {
        path = Application.persistentDataPath + "/" + path;

        // File.Create truncates any existing file. GetBytes returns only the encoded text, without
        // a byte order mark.
        using (FileStream stream = File.Create(path))
        {
            byte[] encodedText = new UTF8Encoding(true).GetBytes(content);
            stream.Write(encodedText, 0, encodedText.Length);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes to the background, not when it resumes.
        if (pauseStatus)
        {
            SaveJsonFile();
        }
    }

    /// <summary>
    /// Returns whether option data was found; if so, it overwrites the GlobalData settings, mapping
    /// the saved isSound to GlobalData.isMusic.
    /// </summary>
    public bool isLoadOption()
    {
        string strLoadJson = null;

        if (GlobalData.isGooglePlay == false)
        {
            strLoadJson = LoadJsonFromFile("saveOption.json", false);
        }
        else
        {
            // The callback takes the loaded text, or null when there is none.
            PlayCloudDataManager.Instance.LoadFromCloud(_data => strLoadJson = _data, true);
        }

        if (strLoadJson == null)
        {
            Debug.Log("LoadFile Not Found!");
            return false;
        }

        SaveOptionData loadOptionData = JsonUtility.FromJson<SaveOptionData>(strLoadJson);
        GlobalData.language = loadOptionData.language;
        GlobalData.isMusic = loadOptionData.isSound;
        GlobalData.isEffect = loadOptionData.isEffect;
        GlobalData.gold = loadOptionData.gold;
        GlobalData.isSaveData = loadOptionData.isSaveData;
        return true;

    }

    public void SaveOption()
    {
        // Writes the same five fields that isLoadOption reads back, with GlobalData.isMusic stored
        // as isSound.
        SaveOptionData saveOptionData = new SaveOptionData();
        saveOptionData.language = GlobalData.language;
        saveOptionData.isSound = GlobalData.isMusic;
        saveOptionData.isEffect = GlobalData.isEffect;
        saveOptionData.gold = GlobalData.gold;
        saveOptionData.isSaveData = GlobalData.isSaveData;
        string jsonData = JsonUtility.ToJson(saveOptionData);
        if (GlobalData.isGooglePlay == false)
        {
            WriteJsonToExternalResource("saveOption.json", jsonData);
        }
        else
        {
            PlayCloudDataManager.Instance.SaveToCloud(jsonData, true);
        }


    }



}
