using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Alert panels. The OK alert shows a type 0 text of XmlManager.
/// </summary>
public class AlertManager : MonoBehaviour {
    public Text okAlert;

    public void ShowNormalOkAlert(int _index)
    {
        okAlert.gameObject.SetActive(true);
        okAlert.text = XmlManager.instance.GetLocalizingText(0, _index);
    }
}
