/*
 * Holds the item and monster definitions in two lists, reached through the static instance that
 * Awake assigns. Other code reads entries by list position, as in Database.instance.items[index].
 */
using UnityEngine;
using System.Collections.Generic;

public class Database : MonoBehaviour {
	
	public static Database instance;

	public List<Item> items = new List<Item> ();
	public List<Monster> monsters = new List<Monster> ();

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
	}

	public void AddItem(
		int _index,
		string _itemName,
		int _itemValue,
		ABILITY _itemAbility,
		int _abilityValue,
		ITEMTYPE _itemType,
		string _image)
	{
		items.Add(new Item(
			_index,
			_itemName,
			_itemValue,
			_itemAbility,
			_abilityValue,
			_itemType,
			_image));

	}

	public void AddMonster(
		int _index,
		string _monsterName,
		int _minAttack,
		int _maxAttack,
		int _life,
		int _evasion,
		float _coolDown,
		string _monsterImage)
	{
		// Unlike AddItem, which keeps the image name as given, this loads the sprite from
		// Resources/monster when the monster is added.
		monsters.Add(new Monster(
			_index,
			_monsterName,
			_minAttack,
			_maxAttack,
			_life,
			_evasion,
            _coolDown,
            Resources.Load<Sprite>("monster/" + _monsterImage)));
	}

	/// <summary>
	/// _monster is a position in monsters, not a Monster's own index field, so that entry must
	/// already exist.
	/// </summary>
	public void SetDropTable(int _monster, List<Monster.DropTable> _dropTable)
	{
		monsters [_monster].SetDropTable (_dropTable);
	}


}
