/*
 * Holds a monster's fixed stats and its drop list. BattleController copies life into its own
 * counter, reads the attack range, evasion and cool-down each frame, and rolls every DropTable
 * entry once when the monster is beaten.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A monster of the Database, with the items it may drop when beaten.
/// </summary>
public class Monster
{
    [System.Serializable]
    public class DropTable
    {
        public int itemIndex;
        /// <summary>
        /// Compared with Range(0, 100), a value of 0 never drops and 100 or more always drops.
        /// </summary>
        public int dropPercent;
        public DropTable(int _itemIndex, int _dropPercent)
        {
            itemIndex = _itemIndex;
            dropPercent = _dropPercent;
        }
    }

    public int monsterIndex;
    public string monsterName;
    public int minAttack;
    public int maxAttack;
    public int life;
    public int evasion;
    public float coolDown;
    public Sprite monsterImage;
    /// <summary>
    /// The list starts empty, so a monster that never gets SetDropTable drops nothing.
    /// </summary>
    public List<DropTable> dropTable = new List<DropTable>();

    public Monster(int _index, string _monsterName, int _minAttack, int _maxAttack, int _life, int _evasion, float _coolDown, Sprite _monsterImage)
    {
        monsterIndex = _index;
        monsterName = _monsterName;
        minAttack = _minAttack;
        maxAttack = _maxAttack;
        life = _life;
        evasion = _evasion;
        coolDown = _coolDown;
        monsterImage = _monsterImage;
    }

    public void SetDropTable(List<DropTable> _dropTable)
    {
        // Copies the list, as SearchProcess.SetDropTable does.
        dropTable = new List<DropTable>(_dropTable);
    }
}
