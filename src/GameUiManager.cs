using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game screen: the gauges, the bag icon and the count of traps sprung in the current search.
/// </summary>
public class GameUiManager : MonoBehaviour {
    public Text mentalText;
    public Text hungerText;
    public Text staminaText;
    public Text lifeText;
    public Text trapText;
    public Animator bagIcon;
    private int trapCount;
    // What each sprung trap costs: trapState1 from life, trapState2 from stamina.
    private int trapState1;
    private int trapState2;
    private int trapNum;

    public void SetMental()
    {
        mentalText.text = GameData.instance.playData.mental.ToString();
    }

    public void SetHunger()
    {
        hungerText.text = GameData.instance.playData.hunger.ToString();
    }

    public void SetStamina()
    {
        staminaText.text = GameData.instance.playData.stamina.ToString();
    }

    public void SetLife()
    {
        lifeText.text = GameData.instance.playData.life.ToString();
    }

    public void ShowBagAnimation()
    {
        bagIcon.Play("BagGet");
    }

    public Vector3 GetBagIconPosition()
    {
        return bagIcon.transform.position;
    }

    /// <summary>
    /// Takes a map's trap settings when its search opens; sprung traps are counted from 0.
    /// </summary>
    public void SetTrapState(int _trapCount, int _trapState1, int _trapState2)
    {
        trapCount = _trapCount;
        trapState1 = _trapState1;
        trapState2 = _trapState2;
        trapNum = 0;
        trapText.text = trapNum + "/" + trapCount;
    }

    public void AddTrap()
    {
        trapNum++;
        trapText.text = trapNum + "/" + trapCount;
        GameData.instance.playData.life -= trapState1;
        GameData.instance.playData.stamina -= trapState2;
        SetLife();
        SetStamina();
    }
}
