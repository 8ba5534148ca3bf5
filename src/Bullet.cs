/*
 * Damages the player heart when the bullet's trigger touches an object tagged Player. Initialize
 * must run before the bullet is used, because it copies the sprite, the damage and the
 * destroy-on-hit rule from a BulletData. Destoryit stops the bullet's tweens and then removes it.
 */
using DG.Tweening;
using UnityEngine;

public class Bullet : MonoBehaviour
{

    public BulletData bulletData;

    public float damage;

    private SpriteRenderer spriterender;
    private PolygonCollider2D polygonCollider;


    protected virtual void Awake()
    {

    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        spriterender = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The sprite is set before the collider is rebuilt, because a newly added PolygonCollider2D
    /// traces the current sprite. Once the field holds a collider, that collider is destroyed and
    /// replaced. Damage is copied last, so callers can overwrite it after this call.
    /// </summary>
    public virtual void Initialize(BulletData data)
    {

        GetComponent<Rigidbody2D>().angularVelocity = 0;
        GetComponent<Rigidbody2D>().position = Vector2.zero;
        this.bulletData = data;
        GetComponent<SpriteRenderer>().sprite = data.BulletSprite;

        if (!TryGetComponent<PolygonCollider2D>(out _))
        {
            polygonCollider = gameObject.AddComponent<PolygonCollider2D>();
        }

        if (polygonCollider == null)
        {
            polygonCollider = gameObject.GetComponent<PolygonCollider2D>();
        }
        else
        {
            DestroyImmediate(polygonCollider);
            polygonCollider = gameObject.AddComponent<PolygonCollider2D>();
        }

        polygonCollider.isTrigger = true;

        damage = bulletData.BulletDamage;
    }

    public void Destoryit()
    {
        // Tweens are killed first so that DOTween stops driving a transform that is being
        // destroyed.
        DOTween.Kill(transform);
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerHeart.Instance.deleteHP(damage);
            if (bulletData.ifDestoryAfterHit)
            {
                Destoryit();
            }
        }
    }
}
[System.Serializable]
public class BulletData
{
    public bool ifDestoryAfterHit;
    public Sprite BulletSprite;
    public float BulletDamage;
}
