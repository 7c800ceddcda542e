// Stand-in for the Google Play cloud save: keeps the saved texts in memory, one slot for the game and one
// for the options, and hands them back at once.
public class PlayCloudDataManager {
    public static PlayCloudDataManager Instance = new PlayCloudDataManager();
    private string gameData;
    private string optionData;

    public void SaveToCloud(string _data, bool _isOption)
    {
        if (_isOption)
        {
            optionData = _data;
        }
        else
        {
            gameData = _data;
        }
    }

    /// <summary>
    /// Hands the stored text, or null when there is none, to the callback.
    /// </summary>
    public void LoadFromCloud(System.Action<string> _callback, bool _isOption)
    {
        _callback(_isOption ? optionData : gameData);
    }
}
