/*
 * Drives a slider and a text label from a current and maximum value. Both overloads set the slider
 * to cur divided by max; one writes "cur/max" and the other writes given text. A max of 0 shows an
 * empty bar and "0/0" instead of dividing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SlidingNumericalSlot : MonoBehaviour
{

    public Slider slider;
    public TextMeshProUGUI ShowText;



    void Start()
    {

    }

    public void Action_SetNum(float curnum,float maxnum)
    {
        if (maxnum == 0)
        {
            slider.value = 0;
            ShowText.text = 0 + "/" + 0;
            return;
        }
        // For example, 7 of 10 sets 0.7 and the text "7/10".
        slider.value = curnum/maxnum;
        ShowText.text = curnum + "/" + maxnum;
    }

    public void Action_SetNum(float curnum, float maxnum,string text)
    {
        if (maxnum == 0)
        {
            slider.value = 0;
            ShowText.text = 0 + "/" + 0;
            return;
        }
        slider.value = curnum / maxnum;
        ShowText.text = text;
    }
}
