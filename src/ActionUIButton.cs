/*
 * Base button for the battle action bar. Selecting it hides the icon, recolors the outline and
 * text, and puts the player heart on the icon's spot; SelectReset restores the icon and colors.
 * Subclasses override keyDownEnter to run their own action.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ActionUIButton : MonoBehaviour
{
    public Color startColor = new Color(1, 127f / 255f, 39f / 255f, 1);
    public Color selectColor = Color.yellow;


    public Image iconImage;
    public Image outlineImage;
    public TextMeshProUGUI showtext;

    public virtual void SelectIn()
    {
        iconImage.gameObject.SetActive(false);
        outlineImage.color = selectColor;
        showtext.color = selectColor;

        Vector3 iconPos = iconImage.transform.position;
        // z is cleared so the heart lands on the z = 0 plane, whatever depth the UI icon has.
        iconPos.z = 0;
        Singleton<PlayerHeart>.Instance.transform.position = iconPos;
    }

    public virtual void keyDownEnter()
    {
        Debug.Log("keyDownEnter!");
    }

    public void SelectReset()
    {
        iconImage.gameObject.SetActive(true);
        outlineImage.color = startColor;
        showtext.color = startColor;
    }


    

}
