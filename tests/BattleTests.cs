/*
 * Runs meadow battles by advancing scene time with GameScene.Run, then checks the battle flags on
 * GameTimer and stateData, the battle panel, drops, the log and life. Each test first calls
 * MeetWolf. Later it empties the meadow's monster table so no new monster comes, and the battle
 * already under way can finish on its own.
 */
using System.Collections.Generic;
using Xunit;

public class BattleTests : SceneTest
{
    /// <summary>
    /// Opens the meadow with a monster check every second; the Wolf never evades unless told.
    /// </summary>
    private void MeetWolf(int _evasion = 0)
    {
        // Monster 0 shows the "monster/wolf" sprite. Its evasion is set before the search opens,
        // so every blow in the test uses this value.
        Database.instance.monsters[0].evasion = _evasion;
        Search();
        GameTimer.instance.StartSearch(1000, 1, 1000);
    }

    [Fact]
    public void SureRollStartsBattleThatEndsWithDrops()
    {
        MeetWolf();
        // 1.1 s passes the first one-second check, and with the default table that check starts a
        // battle.
        GameScene.Run(1.1f);
        Assert.True(s.battle.gameObject.activeSelf);
        Assert.True(GameTimer.instance.isBattle && s.gameData.stateData.isBattle);
        Assert.Equal("monster/wolf", s.battle.monsterImage.sprite.name);

        // An empty table stops a second encounter, so after 4 s the battle is over and only its
        // results remain.
        s.meadow.SetMonsterTable(new List<SearchProcess.MonsterTable>());
        GameScene.Run(4);
        Assert.False(GameTimer.instance.isBattle || s.gameData.stateData.isBattle);
        Assert.False(s.battle.gameObject.activeSelf);
        // Item 4 is Meat, so the single drop and the log line name the same item.
        Assert.Equal(4, Assert.Single(Panel<DropItem>()).dropItemIndex);
        Assert.Equal("<color=#ff0000>[Meat]</color>을 발견했다.", LastLog());
        // The drop reaches the panel while gameData.dropItems stays empty.
        Assert.Empty(s.gameData.dropItems);
        // Life starts at 100, so this range means the Wolf landed between 2 and 20 damage.
        Assert.InRange(s.gameData.playData.life, 80, 98);
    }

    [Fact]
    public void BattleStartsOnlyOnAHitOutsideSearchAndBag()
    {
        MeetWolf();
        s.meadow.SetMonsterTable(new List<SearchProcess.MonsterTable>());
        GameScene.Run(1.1f);
        // With an empty table the check misses, and GetMonster stays false.
        Assert.False(GameTimer.instance.GetMonster());

        s.meadow.SetMonsterTable(new List<SearchProcess.MonsterTable> { new SearchProcess.MonsterTable(0, 100) });
        foreach (POPUP popup in new[] { POPUP.SEARCH, POPUP.BAG })
        {
            s.gameData.stateData.gamePopup = popup;
            GameScene.Run(1.1f);
            Assert.False(s.gameData.stateData.isBattle);
            // A hit while the SEARCH or BAG popup is open is held: GetMonster turns true, but no
            // battle starts.
            Assert.True(GameTimer.instance.GetMonster());
        }
        s.gameData.stateData.gamePopup = POPUP.NONE;
        GameScene.Run(0.1f);
        // Once the popup closes, 0.1 s is enough to start the held battle without a new check.
        Assert.True(s.gameData.stateData.isBattle);
    }

    [Fact]
    public void EvadedBlowsDoNoHarmAndALostBattleDropsNothing()
    {
        MeetWolf(100);
        // With every player blow evaded and only 5 life, the Wolf wins within the 10 s run.
        s.gameData.playData.life = 5;
        GameScene.Run(1.1f);
        s.meadow.SetMonsterTable(new List<SearchProcess.MonsterTable>());
        GameScene.Run(10);

        Assert.False(GameTimer.instance.isBattle || s.gameData.stateData.isBattle);
        Assert.True(s.gameData.playData.life <= 0);
        Assert.Empty(Panel<DropItem>());
    }
}
