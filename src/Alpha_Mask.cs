/*
 * Full-screen color mask that fades in to opaque or out to clear with DOTween, raising its Canvas
 * sorting order for the fade. A static event fires when each fade finishes. After a fade-out the
 * order drops back to StartsortingOrder; after a fade-in it stays at the raised value. Fade time
 * is fadeSpeed seconds, with an InQuad ease both ways.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Alpha_Mask : Singleton<Alpha_Mask>
{
    public delegate void FadeEndDelegate();
    public static event FadeEndDelegate Event_FadeIn;
    public static event FadeEndDelegate Event_FadeOut;


    public Color maskColor;

    public bool showMaskAtStart;

    public bool doFadeAtStart;
    public float fadeSpeed = 1;

    public bool ifHideOtherUI = true;
    public int StartsortingOrder = -1;
    public int TosortingOrder = 100;


    public Image image;
    void Start()
    {

        image.color = maskColor;

        // Forces full opacity whatever maskColor's alpha is, so doFadeAtStart fades out from a
        // covered screen.
        if (showMaskAtStart)
            image.color = new Color(maskColor.r, maskColor.g, maskColor.b, 1);
        if (doFadeAtStart)
            DoFade_Out();
    }

    public void DoFade_In()
    {
        ChangeSortingOrder();
        image.color = new Color(maskColor.r, maskColor.g, maskColor.b, 0);
        image.DOFade(1, fadeSpeed).SetEase(Ease.InQuad).OnComplete(() =>
        {
            //使用？意味着如果事件没有订阅者，则不会调用订阅方法
            Event_FadeIn?.Invoke();
        });
    }

    public void DoFade_Out()
    {
        ChangeSortingOrder();
        image.color = new Color(maskColor.r, maskColor.g, maskColor.b, 1);
        image.DOFade(0, fadeSpeed).SetEase(Ease.InQuad).OnComplete(() =>
        {
            Event_FadeOut?.Invoke();
            GetComponent<Canvas>().sortingOrder = StartsortingOrder;
        });
    }

    public void ChangeSortingOrder()
    {
        // With ifHideOtherUI off, the mask stays at its resting order during the fade.
        if (ifHideOtherUI)
        {
            GetComponent<Canvas>().sortingOrder = TosortingOrder;
        }
        else
        {
            GetComponent<Canvas>().sortingOrder = StartsortingOrder;
        }
    }

    public void ChangeSortingOrder(int num)
    {
        GetComponent<Canvas>().sortingOrder = num;
    }

}
