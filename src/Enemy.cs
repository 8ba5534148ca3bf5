/*
 * Base battle enemy. On Start it resets its stats from EnemyData, registers as FightManager's
 * current enemy and drifts randomly around its start point. Damage goes through deleteHP, which
 * either shakes the enemy and plays a hurt sound or triggers death. Death, mercy and player death
 * all end by loading scene 0 after three seconds. Subclasses override EnemyAttack to run a bullet
 * pattern and EnemyWowTool to react to an item.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
// ReSharper disable All

public class Enemy : MonoBehaviour
{


    public EnemyData enemyData;
    public GameObject Particle;

    public bool createStartif = true;
    public bool ifrandomMove = true;

    public float curHP;
    public float curMercyActPoint;
    public int[] curIndecofActDialogueText;
    public bool ifDeath;
    public bool ifAttacking;

    protected Animator animator;

    [Header("Shake")]
    public float duration = 1f;
    public float strength = 0.5f;
    public int vibrato = 3;


    public Vector2 moveRange = new Vector2(1f,1f);
    public float moveDuration = 2f;
    public AudioClip audio_Death;
    public AudioClip audio_Hurt;

    private AudioSource audioSource;
    public Vector3 moveRangecenterPoint;

    protected virtual void Start()
    {
        moveRangecenterPoint = transform.position;

        audioSource = GetComponent<AudioSource>();

        animator = GetComponent<Animator>();
        if (createStartif)
        {
            EnemyCreate();
        }
        if (ifrandomMove)
        {
            MoveRandom();
        }
    }


    /// <summary>
    /// Picks a target up to moveRange away on each axis; moveRange (1,1) gives x and y within ±1 of
    /// the center. It restarts itself from OnComplete, so the drift runs until
    /// DOTween.Kill(transform) is called.
    /// </summary>
    void MoveRandom()
    {
        Vector3 randomMove = moveRangecenterPoint + new Vector3(Random.Range(-moveRange.x, moveRange.x), Random.Range(-moveRange.y, moveRange.y), 0);
        transform.DOLocalMove(randomMove, moveDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            MoveRandom();
        }) ;
    }

    protected virtual void OnEnable()
    {
        FightManager.Event_PlayerDeath += PlayerDeath;
    }

    /// <summary>
    /// Unsubscribing here keeps the static event from calling this enemy after it is disabled or
    /// destroyed.
    /// </summary>
    protected virtual void OnDisable()
    {
        FightManager.Event_PlayerDeath -= PlayerDeath;
    }

    public void addHP(float hp)
    {
        curHP +=hp;
    }
    public void deleteHP(float hp)
    {
        curHP -=hp;
        // Reaching exactly zero counts as death: curHP 5 hit for 5 gives 0.
        if (curHP <= 0)
        {
            EnemyDeath();
           FightManager.Instance.EnemyDeath();
        }
        else
        {
            audioSource.clip = audio_Hurt;
            audioSource.Play();
            Debug.Log("enemy hurt! curHP:"+ curHP);
            // A zero-damage hit still plays the hurt sound but skips the shake.
            if (hp>0)
            {
                transform.DOShakePosition(duration, strength, vibrato);
            }
          
        }
    }
    public void setHP(float hp)
    {
        curHP =hp;
    }

    protected virtual void PlayerDeath()
    {
        StopAllCoroutines();
        StartCoroutine(IEReturnMainMenu());
        
    }

    public virtual void EnemyCreate()
    {

        Particle.SetActive(false);
        ifDeath = false;
        curMercyActPoint = 0;
        ifAttacking = false;
        curHP = enemyData.MaxHP;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.nowEnemy = this;
        // Three slots, the same count as the default actDialogueText array in EnemyData.
        curIndecofActDialogueText = new int[3];
    }

    public virtual void EnemyDeath()
    {
        ifDeath = true;
        DOTween.Kill(transform);
        StopAllCoroutines();
        animator.SetTrigger("DeathTrigger");
        Particle.SetActive(true);

        transform.GetComponent<SpriteRenderer>().DOFade(0f, 2f);
        StartCoroutine(IEReturnMainMenu());

    } 
    private IEnumerator IEReturnMainMenu()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(0);
    }

    public bool ifFinishMercy()
    {
        // With NeedMercyActPoint 0 this is true from the start.
        if (curMercyActPoint >= enemyData.NeedMercyActPoint)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same ending as EnemyDeath but with yellow particles. It does not set ifDeath or raise the
    /// enemy-death event.
    /// </summary>
    public virtual void EnemyMercy()
    {
        DOTween.Kill(transform);
        StopAllCoroutines();
        animator.SetTrigger("DeathTrigger");
        var main = Particle.GetComponent<ParticleSystem>().main;
        main.startColor = Color.yellow;
        Particle.SetActive(true);
        transform.GetComponent<SpriteRenderer>().DOFade(0f, 2f);
        StartCoroutine(IEReturnMainMenu());
    }
    public virtual void EnemyAttack()
    {
        if (ifDeath)
        {
            return;
        }

        ifAttacking = true;
        animator.SetBool("Attack", ifAttacking);
   
        // RandomdialogueText needs at least one entry, because Random.Range(0, 0) returns 0 and
        // that would index past an empty array.
        int index = Random.Range(0,enemyData.RandomdialogueText.Length);
        DialogueImageUI.Instance.SetText(enemyData.RandomdialogueText[index]);

    }
    public virtual void EnemyWowTool()
    {

    }

}
