using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its singletons in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, built anew, with no save in the file or the cloud.
/// </summary>
public abstract class SceneTest
{
    protected GameScene s;

    protected SceneTest()
    {
        GlobalData.isLoadGame = false;
        GlobalData.isGooglePlay = false;
        GlobalData.isSaveData = false;
        GlobalData.language = LANGUAGE.ENGLISH;
        PlayCloudDataManager.Instance = new PlayCloudDataManager();
        foreach (string file in Directory.GetFiles(Application.persistentDataPath))
        {
            File.Delete(file);
        }
        s = GameScene.Build();
    }

    /// <summary>
    /// Opens the meadow with this drop table; no monster comes unless a test asks for one.
    /// </summary>
    protected void Search(params SearchProcess.DropTable[] _dropTable)
    {
        s.meadow.SetDropTable(_dropTable.ToList());
        s.meadow.monsterInterval = 1000;
        s.meadow.gameObject.SetActive(true);
    }

    protected List<T> Panel<T>() where T : Component
    {
        return s.dropPanel.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToList();
    }

    protected string LastLog()
    {
        return s.zoneText.text.text.TrimEnd('\n').Split('\n').Last();
    }

    protected void Battle(bool _isBattle)
    {
        s.gameData.stateData.isBattle = GameTimer.instance.isBattle = _isBattle;
    }
}
