using UnityEngine;
using System.Xml;

/// <summary>
/// The game's texts, loaded in Awake from Resources/localizing. Each entry holds its text once for each
/// LANGUAGE, in an attribute of that name.
/// </summary>
public class XmlManager : MonoBehaviour {
    public static XmlManager instance;
    private XmlDocument xml = new XmlDocument();

    void Awake()
    {
        instance = this;
        xml.LoadXml(Resources.Load<TextAsset>("localizing").text);
    }

    public string GetLocalizingText(int _type, int _index)
    {
        return GetText("text[@type='" + _type + "' and @index='" + _index + "']");
    }

    public string GetLocalizingTextHint(int _itemIndex)
    {
        return GetText("hint[@index='" + _itemIndex + "']");
    }

    private string GetText(string _path)
    {
        return xml.DocumentElement.SelectSingleNode(_path).Attributes[GlobalData.language.ToString()].Value;
    }
}
