/// <summary>
/// Values shared across scenes: the sounds to play, how the game was started and the options.
/// </summary>
public class GlobalData {
    public static EFFECTSOUND effectSound;
    public static BGSOUND bgSound;
    public static bool isLoadGame;
    public static bool isGooglePlay;
    public static bool isSaveData;
    public static LANGUAGE language;
    public static bool isMusic;
    public static bool isEffect;
    public static int gold;
}

public enum LANGUAGE {
    KOREAN = 0,
    ENGLISH
}

public enum BGSOUND {
    WORLDMAP = 0,
    BASECAMP,
    BEACH,
    CANYON,
    CAVEIN,
    CAVEINOUT,
    DEEPFOREST,
    MACHINE,
    MEADOW,
    SEASHORE,
    TEMPLEOUT,
    VALLEY,
    VOLCANO,
    WATERFALL
}

public enum EFFECTSOUND {
    NONE = 0,
    ITEMFIND,
    RAREFIND,
    HINTGET,
    ITEMGET,
    QUESTIONGET,
    TRAPICON,
    TRAP,
    TRAPDEL
}
