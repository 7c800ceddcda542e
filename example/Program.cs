// The example's start: plays the game scene as a player would and prints what the player sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each label to the value last printed, so Show prints a line only when that value
    /// changes.
    /// </summary>
    private static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// A panel child goes into seen on the first frame it is met and into tapped on the next, so
    /// each child is tapped once, a frame after it appeared.
    /// </summary>
    private static readonly HashSet<Transform> seen = new HashSet<Transform>();
    private static readonly HashSet<Transform> tapped = new HashSet<Transform>();
    /// <summary>
    /// Counts seconds of play in Frame alone, over both Run sequences before the reload; Build's
    /// zero-length frame adds nothing.
    /// </summary>
    private static float clock;
    /// <summary>
    /// Counts the non-DropItem panel children that came up for a tap; only the one met while this
    /// is 0 is tapped.
    /// </summary>
    private static int trapsMet;

    public static void Main()
    {
        // A fixed seed makes the stub's Random give the same sequence of rolls on each run.
        UnityEngine.Random.InitState(4);
        GameScene s = GameScene.Build();
        PlayData play = s.gameData.playData;
        Console.WriteLine($"== New game: life {play.life}, stamina {play.stamina}, mental {play.mental}, hunger {play.hunger}");

        GlobalData.language = LANGUAGE.ENGLISH;
        GlobalData.gold = 120;
        s.fileManager.SaveOption();
        // Gold is zeroed after saving, so the printed gold shows what isLoadOption put back.
        GlobalData.gold = 0;
        Console.WriteLine($"Options saved and read back: {s.fileManager.isLoadOption()}, {GlobalData.language}, gold {GlobalData.gold}");

        Console.WriteLine("== Entering the meadow");
        s.zoneText.SetTitle(s.meadow.mapName.ToString());
        s.meadow.gameObject.SetActive(true);
        Console.WriteLine("Zone title: " + s.zoneText.transform.GetChild(0).GetComponent<Text>().text);
        GameScene.Run(14, () => Frame(s));
        Console.WriteLine("== A Shovel is installed at camp");
        // SlotData's second argument is the item index, as in Inventory.InitSlot, and that is what
        // CheckInstallItem compares. Here 2 is the Shovel that the Gem drop waits for.
        s.gameData.installSlot[0] = new SlotData(0, 2, 1, s.database.items[2]);
        GameScene.Run(26, () => Frame(s));
        Console.WriteLine("== Leaving the meadow");
        // Deactivating the meadow calls OnDisable on its components, and the short run after it
        // lets the result show.
        s.meadow.gameObject.SetActive(false);
        GameScene.Run(0.1f, () => Frame(s));

        s.fileManager.SaveJsonFile();
        string path = Path.Combine(Application.persistentDataPath, "save.json");
        // FileInfo.Length throws if no save.json exists at this path.
        Console.WriteLine($"Saved {path} ({new FileInfo(path).Length} bytes), save flag {GlobalData.isSaveData}");
        // SendMessage calls OnApplicationPause(true) on each component of the FileManager object
        // that has such a method.
        s.fileManager.gameObject.SendMessage("OnApplicationPause", true);
        Console.WriteLine("App paused: saved again");

        Console.WriteLine("== Loading the game");
        // This flag is set before Build so that the new scene's components see it when they wake.
        // Build also clears the first scene, leaving the new s as the only one that runs.
        GlobalData.isLoadGame = true;
        s = GameScene.Build();
        GameUiManager ui = s.gameUiManager;
        Console.WriteLine("Bag: " + Bag(s));
        Console.WriteLine($"Gauges: life {ui.lifeText.text}, stamina {ui.staminaText.text}, mental {ui.mentalText.text}, hunger {ui.hungerText.text}");
        Console.WriteLine($"Play time {GameTimer.instance.playTime} s, {s.gameData.stateData.gameState}, popup {s.gameData.stateData.gamePopup}, music {GlobalData.bgSound}");
    }

    /// <summary>
    /// After each frame: the player taps what appeared a frame ago (the first trap only), and what
    /// changed on screen is printed.
    /// </summary>
    private static void Frame(GameScene s)
    {
        clock += 1 / 30f;
        // The children are copied to a list first, because a tap may add or remove panel children,
        // which would make enumerating the live child list throw.
        foreach (Transform drop in s.dropPanel.transform.Cast<Transform>().ToList())
        {
            if (seen.Add(drop) || !tapped.Add(drop))
            {
                continue;
            }
            if (drop.GetComponent<DropItem>() is DropItem item)
            {
                Console.WriteLine($"{clock,5:0.0}s you tap {drop.name} ({(item.isFixed ? s.database.items[item.dropItemIndex].itemName : "a hint")})");
                item.OnPointerClick(null);
            }
            else if (trapsMet++ == 0)
            {
                Console.WriteLine($"{clock,5:0.0}s you tap the trap {drop.name}");
                drop.GetComponent<TrapItemController>().OnPointerClick(null);
            }
        }

        string log = s.zoneText.text.text;
        // Changes are detected on the whole zone log, but only its last line is printed; an empty
        // or null log is skipped.
        Show("log", string.IsNullOrEmpty(log) ? null : log, log?.TrimEnd('\n').Split('\n').Last());
        Show("panel", "[" + string.Join(" ", s.dropPanel.transform.Cast<Transform>().Select(t => t.name)) + "]");
        Show("bag", Bag(s));
        Show("life/stamina", s.gameUiManager.lifeText.text + "/" + s.gameUiManager.staminaText.text);
        Show("traps sprung", s.gameUiManager.trapText.text);
        Show("battle", s.battle.gameObject.activeSelf ? "fighting" : "none");
        Show("music", GlobalData.bgSound.ToString());
        Show("state", s.gameData.stateData.gameState.ToString());
        foreach (Text popup in new[] { s.alertManager.okAlert, s.tutorialManager.tutorialText })
        {
            if (popup.gameObject.activeSelf)
            {
                Console.WriteLine($"{clock,5:0.0}s [{popup.name}] {popup.text}");
                // The popup is hidden after printing, so the next message on it shows again.
                popup.gameObject.SetActive(false);
            }
        }
        if (s.gameUiManager.bagIcon.state != null)
        {
            Console.WriteLine($"{clock,5:0.0}s the bag icon plays {s.gameUiManager.bagIcon.state}");
            // The stub's Animator keeps the last state played, and clearing it makes each bag
            // animation print once.
            s.gameUiManager.bagIcon.state = null;
        }
    }

    private static void Show(string _label, string _value, string _print = null)
    {
        if (_value == null || (shown.TryGetValue(_label, out string old) && old == _value))
        {
            return;
        }
        shown[_label] = _value;
        Console.WriteLine($"{clock,5:0.0}s {_label}: {_print ?? _value}");
    }

    private static string Bag(GameScene s)
    {
        // Empty slots show as "-", so a bag of three holding only two apples reads "Apple x2, -,
        // -".
        return string.Join(", ", s.bag.GetInvenList().Select(slot => slot.item == null ? "-" : slot.item.itemName + " x" + slot.itemCount));
    }
}
