/*
 * Keeps the last six search messages, each ending in a newline, and shows them joined in text; the
 * first child's Text holds the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoneTextController : MonoBehaviour {
    public Text text;
    private int textCount;
    private string[] arrText = new string[6];

    public void SetTitle(string _title)
    {
        transform.GetChild(0).GetComponent<Text>().text = _title;
    }

    public void AddString(string _addStr)
    {
        // The first six messages fill the array in order. A seventh shifts every line up one
        // place, dropping the first message.
        if (textCount < arrText.Length)
        {
            arrText[textCount] = _addStr + "\n";
            textCount++;
        }
        else
        {
            // drop the oldest line and append the new one at the end
            for (int i = 1; i < arrText.Length; i++)
            {
                arrText[i - 1] = arrText[i];
            }
            arrText[arrText.Length - 1] = _addStr + "\n";
        }
        SetText();
    }

    public void ResetString()
    {
        for (int i = 0; i < arrText.Length; i++)
        {
            // Empty strings keep Concat's output empty until new lines arrive.
            arrText[i] = string.Empty;
        }
        textCount = 0;
        SetText();
    }

    private void SetText()
    {
        text.text = string.Concat(arrText);
    }
}
