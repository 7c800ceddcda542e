/*
 * Records each shown tutorial in GameData's tutorial flags, so repeating an index does nothing. It
 * takes the text from XmlManager type 2 and raises isTutorialAlert.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows each tutorial once, on the tutorial panel.
/// </summary>
public class TutorialManager : MonoBehaviour {
    public static TutorialManager instance;
    public Text tutorialText;

    void Awake()
    {
        instance = this;
    }

    public void CheckTutorial(int _index)
    {
        if (GameData.instance.tutorial[_index])
        {
            return;
        }
        tutorialText.gameObject.SetActive(true);
        tutorialText.text = XmlManager.instance.GetLocalizingText(2, _index);
        GameData.instance.tutorial[_index] = true;
        GameData.instance.isTutorialAlert = true;
    }
}
