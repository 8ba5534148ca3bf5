using TMPro;
using UnityEngine;

public class DialogueImageUI : Singleton<DialogueImageUI>
{
    /// <summary>
    /// When true, SetText ignores its argument and shows a fixed placeholder line instead.
    /// </summary>
    public bool ifHaveNotListen;
    public TextMeshProUGUI showtext;
    void Start()
    {
        // The panel starts hidden when it first becomes active.
        this.gameObject.SetActive(false);
    }
    
    public void SetText(string text)
    {
        if (ifHaveNotListen)
        {
            showtext.text = "(你没有听清楚说了些什么)";
        }
        else
        {
        showtext.text = text;            
        }
    }
}
