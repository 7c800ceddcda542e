// The host's part of the example, as Unity would load the game scene: the objects with their components,
// the drop and trap prefabs, the values an inspector would hold, and a few items and monsters.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build fills these fields with the components it creates, so the example can reach them without
/// searching the hierarchy.
/// </summary>
public class GameScene
{
    public Database database;
    public GameData gameData;
    public FileManager fileManager;
    public GameUiManager gameUiManager;
    public AlertManager alertManager;
    public AdmobManager admobManager;
    public TutorialManager tutorialManager;
    public Inventory bag;
    public DetailPopupController detailPopup;
    public DropItemController dropPanel;
    public ZoneTextController zoneText;
    public BattleController battle;
    public SearchProcess meadow;

    /// <summary>
    /// Builds the scene anew, wakes it and runs its first frame, as loading the scene does.
    /// </summary>
    public static GameScene Build()
    {
        // Host.Clear drops every object and pending destroy of an earlier scene. When Program
        // builds a second time to load the save, frames then stop running the first scene's Update
        // methods.
        Host.Clear();
        GameScene s = new GameScene();
        Transform root = new GameObject("Scene").transform;
        // While the root is inactive, components added below it are attached without Awake or
        // OnEnable. None of them wakes before Build has set its fields, and turning the root on at
        // the end wakes them all.
        root.gameObject.SetActive(false);

        GameObject manager = Make("GameManager", root);
        s.database = manager.AddComponent<Database>();
        s.gameData = manager.AddComponent<GameData>();
        // This is set before any Awake runs. The gauges start at 100, and BattleController takes
        // from here 10 damage per blow, a blow every 1 s of atkSpeed, and 1 point of defence off
        // each monster hit.
        s.gameData.playData = new PlayData { mental = 100, hunger = 100, stamina = 100, life = 100, attack = 10, atkSpeed = 1, defence = 1 };
        manager.AddComponent<GameTimer>();
        manager.AddComponent<XmlManager>();
        s.tutorialManager = manager.AddComponent<TutorialManager>();
        s.admobManager = manager.AddComponent<AdmobManager>();

        Transform ui = Make("GameUi", root).transform;
        s.gameUiManager = ui.gameObject.AddComponent<GameUiManager>();
        s.gameUiManager.mentalText = Add<Text>("Mental", ui);
        s.gameUiManager.hungerText = Add<Text>("Hunger", ui);
        s.gameUiManager.staminaText = Add<Text>("Stamina", ui);
        s.gameUiManager.lifeText = Add<Text>("Life", ui);
        s.gameUiManager.trapText = Add<Text>("Traps", ui);
        s.gameUiManager.bagIcon = Add<Animator>("BagIcon", ui);
        // GetBagIconPosition reads transform.position, which adds up the parents' local positions.
        // GameUi and Scene stay at the origin, so it gives (900, -400, 0).
        s.gameUiManager.bagIcon.transform.localPosition = new Vector3(900, -400, 0);
        s.alertManager = ui.gameObject.AddComponent<AlertManager>();
        // Both popups start hidden. AlertManager and TutorialManager turn their Text on when they
        // show a message, and Program turns it off again after printing it.
        s.alertManager.okAlert = Add<Text>("Alert", ui, false);
        s.tutorialManager.tutorialText = Add<Text>("Tutorial", ui, false);

        s.fileManager = Add<FileManager>("FileManager", root);
        s.fileManager.gameUiManager = s.gameUiManager;
        // One Inventory serves as fileManager.bag, as the scene's bag and, further down, as the
        // drop panel's bagInventory. What the panel adds to it is therefore what Program lists.
        s.fileManager.bag = s.bag = Add<Inventory>("Bag", root);
        s.fileManager.storage1 = Add<Inventory>("Storage1", root);
        s.fileManager.storage2 = Add<Inventory>("Storage2", root);
        s.fileManager.storage3 = Add<Inventory>("Storage3", root);
        s.fileManager.gear = Add<Inventory>("Gear", root);
        // InitSlot makes this many empty slots. With three, once Apple, Branch and Gem each hold a
        // slot, IsAddItem turns false for Meat, while another Apple still fits.
        s.bag.slotCount = 3;
        s.fileManager.storage1.slotCount = s.fileManager.storage2.slotCount = s.fileManager.storage3.slotCount = 10;
        s.fileManager.gear.slotCount = 4;

        // Prefabs live under an inactive parent.
        Transform prefabs = Make("Prefabs", root, false).transform;
        // Instantiate clones this whole tree with its components and keeps each child's own active
        // flag, so Rare stays off in a copy until something turns it on.
        Transform drop = Add<DropItem>("DropItem", prefabs).transform;
        Add<Image>("Frame", drop);
        Add<Image>("Image", drop);
        Add<Image>("Rare", drop, false);
        Transform trap = Add<TrapItemController>("Trap", prefabs).transform;
        Add<Image>("Icon", trap);
        // GetCurrentAnimatorStateInfo returns clipLength as the length, so code reading these
        // Animators gets 1 s for Sprung and 0.5 s for Disarm.
        Add<Animator>("Sprung", trap, false).clipLength = 1f;
        Add<Animator>("Disarm", trap, false).clipLength = 0.5f;

        Transform popup = Make("DetailPopup", root).transform;
        s.detailPopup = popup.gameObject.AddComponent<DetailPopupController>();
        s.detailPopup.gameUiManager = s.gameUiManager;
        Transform searchUi = Make("SearchUi", popup, false).transform;
        s.detailPopup.searchUi = searchUi.gameObject;
        // ZoneText carries both the controller and the Text it writes to. Title must be its first
        // child, since Program reads the zone title through GetChild(0).
        s.zoneText = s.detailPopup.zoneText = Add<ZoneTextController>("ZoneText", searchUi);
        s.zoneText.text = s.zoneText.gameObject.AddComponent<Text>();
        Add<Text>("Title", s.zoneText.transform);
        s.dropPanel = s.detailPopup.dropItemController = Add<DropItemController>("DropPanel", searchUi);
        s.dropPanel.bagInventory = s.bag;
        s.dropPanel.dropItem = drop;
        s.dropPanel.trap = trap;
        s.dropPanel.gameUiManager = s.gameUiManager;
        s.dropPanel.admobManager = s.admobManager;
        s.dropPanel.alertManager = s.alertManager;
        // The battle object starts inactive, so BattleController.Update runs only after
        // BattleStart turns it on and stops once BattleEnd turns it off.
        s.battle = s.detailPopup.battleController = Add<BattleController>("Battle", popup, false);
        s.battle.monsterImage = s.battle.gameObject.AddComponent<Image>();
        s.battle.gameUiManager = s.gameUiManager;

        // Meadow stays inactive, and its SearchProcess unwoken, until Program activates it on
        // entering the meadow.
        s.meadow = Add<SearchProcess>("Meadow", popup, false);
        s.meadow.mapName = DETAILMAP.MEADOW;
        s.meadow.searchInterval = 2;
        s.meadow.trapInterval = 7;
        s.meadow.monsterInterval = 25;
        // OpenSearchUi passes three values with these names on to GameUiManager.SetTrapState,
        // where each sprung trap costs trapState1 life and trapState2 stamina. With 10 and 5,
        // three sprung traps cost 30 life and 15 stamina.
        s.meadow.trapCount = 3;
        s.meadow.trapState1 = 10;
        s.meadow.trapState2 = 5;
        // Apple, Branch, a hint, and a Gem that only a Shovel installed at camp digs up; 20 finds nothing.
        s.meadow.SetDropTable(new List<SearchProcess.DropTable> {
            new SearchProcess.DropTable(0, 30, -1), new SearchProcess.DropTable(1, 20, -1),
            new SearchProcess.DropTable(1000, 15, -1), new SearchProcess.DropTable(3, 15, 2) });
        s.meadow.SetMonsterTable(new List<SearchProcess.MonsterTable> { new SearchProcess.MonsterTable(0, 100) });

        // These indexes are what the drop tables, the Wolf's drop and Program's install slot refer
        // to: 2 is the Shovel and 4 the Meat.
        s.database.AddItem(0, "Apple", 5, ABILITY.NONE, 0, ITEMTYPE.NONE, "apple");
        s.database.AddItem(1, "Branch", 1, ABILITY.NONE, 0, ITEMTYPE.NONE, "branch");
        s.database.AddItem(2, "Shovel", 20, ABILITY.NONE, 0, ITEMTYPE.NONE, "shovel");
        s.database.AddItem(3, "Gem", 100, ABILITY.NONE, 0, ITEMTYPE.NONE, "gem");
        s.database.AddItem(4, "Meat", 8, ABILITY.NONE, 0, ITEMTYPE.NONE, "meat");
        s.database.AddMonster(0, "Wolf", 3, 6, 30, 20, 1.5f, "wolf");
        // A drop percent of 100 always passes BattleController's roll of Range(0, 100) <
        // dropPercent.
        s.database.SetDropTable(0, new List<Monster.DropTable> { new Monster.DropTable(4, 100) });

        // Turning the root on wakes the tree depth first, in the order objects and components were
        // added. Each component gets Awake and then OnEnable before the next one wakes, so an
        // OnEnable can run before a later component's Awake.
        root.gameObject.SetActive(true);
        // A first frame of zero length runs Start and Update on every active behaviour without
        // advancing any timer.
        Host.RunFrame(0);
        return s;
    }

    /// <summary>
    /// Runs frames of 1/30 s for that many seconds, calling _eachFrame after each.
    /// </summary>
    public static void Run(float _seconds, System.Action _eachFrame = null)
    {
        // t grows by a float 1/30 each pass, so 14 s gives about 420 frames, and 0.1 s gives three
        // or four depending on rounding.
        for (float t = 0; t < _seconds; t += 1 / 30f)
        {
            Host.RunFrame(1 / 30f);
            _eachFrame?.Invoke();
        }
    }

    private static GameObject Make(string _name, Transform _parent, bool _active = true)
    {
        GameObject obj = new GameObject(_name);
        obj.transform.SetParent(_parent);
        obj.SetActive(_active);
        return obj;
    }

    /// <summary>
    /// The component is attached after Make has placed the object, so while Build's root is
    /// inactive it is not woken here.
    /// </summary>
    private static T Add<T>(string _name, Transform _parent, bool _active = true) where T : Component, new()
    {
        return Make(_name, _parent, _active).AddComponent<T>();
    }
}
