/*
 * Holds one option label in the act submenu and reports where the selection heart should sit next
 * to that option.
 */
using TMPro;
using UnityEngine;

public class ActActionUIButton : MonoBehaviour
{
    public Transform heartTreansPos;


    public TextMeshProUGUI showtext;

    void Start()
    {
        
    }

    public void SetShowTitle(string text)
    {
        showtext.text = text;
    }

    public Vector2 getHeartPos()
    {
        return heartTreansPos.position;
    }
}
