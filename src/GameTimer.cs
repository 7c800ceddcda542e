/*
 * Update adds each frame's delta to a one-second carry for playTime and to three search timers.
 * StartSearch sets the intervals and zeroes the timers, and callers then poll GetSearchItem,
 * GetTrap and GetMonster.
 */
using UnityEngine;

/// <summary>
/// Play time and the search's timers, in seconds of frame time. Search and trap events are used up when
/// read; the monster event stays until SetMonsterTime restarts its timer.
/// </summary>
public class GameTimer : MonoBehaviour {
    public static GameTimer instance;

    public bool isBattle;
    public long playTime;
    private float playSecond;
    private int searchInterval;
    private int monsterInterval;
    private int trapInterval;
    private float searchTime;
    private float monsterTime;
    private float trapTime;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        playSecond += Time.deltaTime;
        // The remainder is kept, so no time is lost: 0.98 plus a 0.05 frame gives 1.03, which adds
        // one to playTime and leaves 0.03.
        if (playSecond >= 1)
        {
            playSecond -= 1;
            playTime++;
        }
        searchTime += Time.deltaTime;
        monsterTime += Time.deltaTime;
        trapTime += Time.deltaTime;
    }

    public void StartSearch(int _searchInterval, int _monsterInterval, int _trapInterval)
    {
        searchInterval = _searchInterval;
        monsterInterval = _monsterInterval;
        trapInterval = _trapInterval;
        searchTime = 0;
        monsterTime = 0;
        trapTime = 0;
    }

    public bool GetSearchItem()
    {
        return UseEvent(ref searchTime, searchInterval);
    }

    public bool GetTrap()
    {
        return UseEvent(ref trapTime, trapInterval);
    }

    private bool UseEvent(ref float _time, int _interval)
    {
        if (_time < _interval)
        {
            return false;
        }
        // The timer goes to zero instead of subtracting the interval, so overshoot is dropped:
        // with interval 5, reading at 5.3 makes the next event due at 10.3.
        _time = 0;
        return true;
    }

    public bool GetMonster()
    {
        return monsterTime >= monsterInterval;
    }

    public void SetMonsterTime()
    {
        monsterTime = 0;
    }
}
