/*
 * Fights the monster against GameData's PlayData, which it changes in place: life lost goes
 * straight to playData.life and the life text. Each frame the player's blow comes first and the
 * monster's death is checked before it may strike, so a killing blow draws no counter-attack. A
 * win queues drops in GameData.dropItems, while a loss ends with none. BattleStart must run before
 * Update, since it sets the monster and turns the object on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle panel. BattleStart shows the monster; the fight runs in Update, a blow each time a side's
/// cool-down has run, until one side has no life left. Then GameTimer's battle flag is cleared.
/// </summary>
public class BattleController : MonoBehaviour {
    public Image monsterImage;
    public GameUiManager gameUiManager;
    private Monster monster;
    private int monsterLife;
    private float playerTime;
    private float monsterTime;

    public void BattleStart(int _monster)
    {
        monster = Database.instance.monsters[_monster];
        // This copy keeps the Database's Monster at full life for the next battle.
        monsterLife = monster.life;
        monsterImage.sprite = monster.monsterImage;
        playerTime = 0;
        monsterTime = 0;
        gameObject.SetActive(true);
        Debug.Log("Battle: " + monster.monsterName + " appears (life " + monsterLife + ")");
    }

    void Update()
    {
        PlayData player = GameData.instance.playData;
        playerTime += Time.deltaTime;
        monsterTime += Time.deltaTime;

        if (playerTime >= player.atkSpeed)
        {
            playerTime = 0;
            // A roll under the monster's evasion misses.
            if (Random.Range(0, 100) >= monster.evasion)
            {
                monsterLife -= player.attack;
                Debug.Log("Battle: you hit " + monster.monsterName + " for " + player.attack + " (life " + monsterLife + ")");
            }
            else
            {
                Debug.Log("Battle: " + monster.monsterName + " evades");
            }
        }

        if (monsterLife <= 0)
        {
            foreach (Monster.DropTable drop in monster.dropTable)
            {
                if (Random.Range(0, 100) < drop.dropPercent)
                {
                    GameData.instance.dropItems.Add(new BattleDropItem(drop.itemIndex));
                }
            }
            BattleEnd();
            return;
        }

        if (monsterTime >= monster.coolDown)
        {
            monsterTime = 0;
            // maxAttack + 1 makes maxAttack itself reachable. A roll of 3 to 6 against defence 1
            // deals 2 to 5, and damage never goes below 0.
            int damage = System.Math.Max(Random.Range(monster.minAttack, monster.maxAttack + 1) - player.defence, 0);
            player.life -= damage;
            gameUiManager.SetLife();
            Debug.Log("Battle: " + monster.monsterName + " hits you for " + damage + " (life " + player.life + ")");
        }

        if (player.life <= 0)
        {
            BattleEnd();
        }
    }

    private void BattleEnd()
    {
        Debug.Log("Battle: over");
        GameTimer.instance.isBattle = false;
        GameTimer.instance.SetMonsterTime();
        gameObject.SetActive(false);
    }
}
