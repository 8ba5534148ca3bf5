/*
 * Shows an integer count on a Slider whose max is MaxNum. Start fills it, and Event_SetNum copies
 * CurNum across, or zeroes it when MaxNum is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidingImageSlot : MonoBehaviour
{
    public int MaxNum;
    public int CurNum;
    public Slider slider;



    void Start()
    {
        CurNum = MaxNum;
        slider.maxValue = MaxNum;
        slider.value = MaxNum;
    }

    public void Event_SetNum()
    {
        if(MaxNum== 0)
        {
            slider.value = 0;
            return;
        }
        slider.value = CurNum;
    }


}
