/*
 * The player's heart: a singleton moved by raw input axes in FixedUpdate while ifcouldmove is set.
 * Other components freeze it through ifcouldmove and place it through its transform. It holds HP,
 * updates the health slider on each change and deals damage to the current enemy. deleteHP at zero
 * or below calls FightManager.PlayerDeath. While enabled, the heart's own PlayerDeath is
 * subscribed to FightManager.Event_PlayerDeath; it stops movement, plays the death sound and fades
 * the sprite out.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerHeart : Singleton<PlayerHeart>
{
    public bool ifcouldmove = true;

    public float maxHP = 10;
    public float curHP = 10;
    public float damage = 10;
    public float moveSpeed = 5;

    public SlidingNumericalSlot healthSlider;
    public AudioClip audio_Death, audio_Hurt;
    private AudioSource audioSource;
    private Color startColor;

    Rigidbody2D rb;


    //订阅事件
    private void OnEnable()
    {
        FightManager.Event_PlayerDeath += PlayerDeath;
    }

    private void OnDisable()
    {
        FightManager.Event_PlayerDeath -= PlayerDeath;
    }


    protected override void Awake()
    {
        base.Awake();
        // Tags the object Player at runtime, after base.Awake has registered the singleton.
        tag = "Player";
    }

    void Start()
    {
        startColor = GetComponent<SpriteRenderer>().color;
        rb = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {

    }

    void FixedUpdate()
    {
        if (!ifcouldmove) { return; }
		float moveHorizontal = Input.GetAxisRaw("Horizontal");
		float moveVertical = Input.GetAxisRaw("Vertical");

		Vector3 movement = new Vector3(moveHorizontal, moveVertical, 0f);

        // With keys each axis is -1, 0 or 1, so a diagonal moves at about 1.41 times moveSpeed.
        rb.velocity = movement * moveSpeed;
    }

    public void CalmDown()
    {
        ifcouldmove = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0f;
        GetComponent<Rigidbody2D>().position = Vector2.zero;
    }


    public void addHP(float hp)
    {
        // Clamps at maxHP; for example, 8 plus 5 with a max of 10 gives 10.
        if (curHP + hp > maxHP) { curHP = maxHP; } 
        else { curHP += hp; }

        healthSlider.Action_SetNum(curHP,maxHP);


    }

    public void deleteHP(float hp)
    {
        // There is no lower clamp, so HP and the slider value can go negative.
        curHP -= hp;

        healthSlider.Action_SetNum(curHP, maxHP);


        if (curHP <= 0)
        {
            FightManager.Instance.PlayerDeath();
        }
        else
        {
            audioSource.clip = audio_Hurt;
            audioSource.Play();
        }
    }
    public void setHP(float hp)
    {
        curHP = hp;
        healthSlider.Action_SetNum(curHP, maxHP);
    }

    public void PlayerDeath()
    {
        ifcouldmove = false;
        audioSource.clip = audio_Death;
        audioSource.Play();
        Color transparentColor = new Color(startColor.r, startColor.g, startColor.b, 0);
        GetComponent<SpriteRenderer>().DOColor(transparentColor, 1).OnComplete(() =>
        {
            Debug.Log("PlayerDeath!");
            return;
        });


    }

    /// <summary>
    /// Damage is Ratio times damage; for example, 0.5 times 10 gives 5.
    /// </summary>
    public void PlayerAttack(float Ratio)
    {
        FightManager.Instance.nowEnemy.deleteHP(Ratio*damage);

    }


}
