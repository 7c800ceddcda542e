/*
 * Checks two scene parts made by GameScene.Build: the zone log window, which keeps a title and a
 * rolling tail of lines, and database lookups by index for items, monsters and drop tables.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

public class BuildTests : SceneTest
{
    [Fact]
    public void ZoneLogKeepsTitleAndLastSixLines()
    {
        // The title goes on the first child's Text, apart from the log text, so added lines never
        // push it out.
        s.zoneText.SetTitle("MEADOW");
        for (int i = 1; i <= 7; i++)
        {
            s.zoneText.AddString("line" + i);
        }
        Assert.Equal("MEADOW", s.zoneText.transform.GetChild(0).GetComponent<Text>().text);
        // Seven lines were added and six are kept, so line1 is gone; each kept line ends with a
        // newline.
        Assert.Equal("line2\nline3\nline4\nline5\nline6\nline7\n", s.zoneText.text.text);

        s.zoneText.ResetString();
        Assert.Equal("", s.zoneText.text.text);
    }

    [Fact]
    public void DatabaseLooksUpByIndex()
    {
        s.database.AddItem(5, "Rope", 3, ABILITY.NONE, 0, ITEMTYPE.NONE, "rope");
        s.database.AddMonster(1, "Bear", 5, 9, 60, 0, 2f, "bear");
        List<Monster.DropTable> drops = new List<Monster.DropTable> { new Monster.DropTable(5, 50) };
        s.database.SetDropTable(1, drops);
        // The list is cleared after SetDropTable, yet the lookup below still finds one entry.
        drops.Clear();

        Assert.Equal("Rope", Database.instance.items[5].itemName);
        Assert.Equal("Bear", Database.instance.monsters[1].monsterName);
        // The image name is the last argument with "monster/" put in front.
        Assert.Equal("monster/bear", Database.instance.monsters[1].monsterImage.name);
        Assert.Equal(5, Assert.Single(Database.instance.monsters[1].dropTable).itemIndex);
    }
}
