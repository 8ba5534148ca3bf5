/*
 * Resizes the battle area by tweening its RectTransform size with DOTween, then stretches the four
 * edge colliders to match once the tween ends. resetarea goes back to the size captured in Start
 * plus offset. changearea first freezes the heart and moves it to the area's horizontal center,
 * and lets it move again only after the colliders are resized. Each edge collider keeps its
 * thickness; only its length along the edge changes.
 */
using DG.Tweening;
using UnityEngine;

public class ActionAreaUI: Singleton<ActionAreaUI>
{
    public float duration = 1;

    public RectTransform fatherTrans;
    public Vector2 offset;

    public BoxCollider2D Collider2D_top;
   
    public BoxCollider2D Collider2D_right;
    
    public BoxCollider2D Collider2D_left;
    
    public BoxCollider2D Collider2D_buttom;




    /// <summary>
    /// Set in Start; until then it is zero, so an earlier resetarea would tween toward offset
    /// alone.
    /// </summary>
    Vector2 StartActionUISize;
    void Start()
    {
        StartActionUISize = Instance.fatherTrans.sizeDelta;
    }

    public void resetarea()
    {
        Vector2 targetSize = StartActionUISize;
        targetSize += offset;
        DOTween.To(() => fatherTrans.sizeDelta, size => fatherTrans.sizeDelta = size,
                   targetSize, duration)
               .OnComplete(() =>
               {
                   Collider2D_top.size = new Vector2(targetSize.x,Collider2D_top.size.y);
                   Collider2D_buttom.size = new Vector2(targetSize.x, Collider2D_buttom.size.y);
                   Collider2D_right.size = new Vector2(Collider2D_right.size.x, targetSize.y);
                   Collider2D_left.size = new Vector2(Collider2D_left.size.x, targetSize.y);
               });
    }

    public void changearea(Vector2 targetSize)
    {
        Singleton<PlayerHeart>.Instance.ifcouldmove = false;
        // The heart goes to world x = 0, with y from this object's position plus offset; for
        // example, position (3, -2) with offset (0, 1) gives (0, -1).
        Vector2 Pos = (Vector2)transform.position + offset;
        Pos.x = 0;
        PlayerHeart.Instance.transform.position = Pos;
        targetSize += offset;
        DOTween.To(() => fatherTrans.sizeDelta, size => fatherTrans.sizeDelta = size,
                   targetSize, duration)
               .OnComplete(() =>
               {
                   Collider2D_top.size = new Vector2(targetSize.x, Collider2D_top.size.y);
                   Collider2D_buttom.size = new Vector2(targetSize.x, Collider2D_buttom.size.y);
                   Collider2D_right.size = new Vector2(Collider2D_right.size.x, targetSize.y);
                   Collider2D_left.size = new Vector2(Collider2D_left.size.x, targetSize.y);
                   Singleton<PlayerHeart>.Instance.ifcouldmove = true;
               });
    }
}
