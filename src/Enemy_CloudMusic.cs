/*
 * Enemy with three bullet patterns, one picked at random per attack. Each pattern resizes the
 * action area and spawns a bullet every interval until its duration passes. It then waits an end
 * delay, clears the attack flag and calls EnemyAttackFinish, which destroys the bullets and
 * returns the turn. The two music patterns turn global 2D gravity sideways toward the far wall,
 * and the default downward gravity is restored afterwards and in OnDestroy. Using an item sets
 * ifBulletZeroHurt, and bullets spawned after that do no damage.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
// ReSharper disable All

public class Enemy_CloudMusic : Enemy
{
    /// <summary>
    /// Applied after Bullet.Initialize, because Initialize sets damage from the data value.
    /// </summary>
    public bool ifBulletZeroHurt;


    [Header("SkillSetting")]


    [Header("Skill_Rain")]

    public Vector2 rain_ActionAreaSize;

    public float rain_DurationTime;
    public float rain_IntervalTime;
    public float rain_EndDurationTime;
    public Vector2 rain_SkillOffset;

    [Header("Skill_music1")]
    public Vector2 music1_ActionAreaSize;
    public float music1_DurationTime;
    public float music1_IntervalTime;
    public float music1_EndDurationTime;
    public Vector2 music1_SkillOffset;

    [Header("Skill_music2")]
    public Vector2 music2_ActionAreaSize;
    public float music2_DurationTime;
    public float music2_IntervalTime;
    public float music2_EndDurationTime;
    public Vector2 music2_SkillOffset;

    public float SpiralDurationTime;

    public Vector3 SpiralAxis;
    public float SpiralSpeed;
    public float SpiralFrequency;
    public float SpiralDept;
    

    public override void EnemyAttack()
    {
        // The base returns early when dead but cannot stop this override, so the check is repeated
        // here.
        base.EnemyAttack();
        if (ifDeath)
        {
            return;
        }

        // Integer Random.Range excludes the upper bound, so index is 0, 1 or 2.
        int index = Random.Range(0,3);
        if (index == 0)
        {
            StartCoroutine(attack_rain());
        }
        else if (index == 1)
        {
            StartCoroutine(attack_music1());
        }
        else if (index == 2)
        {
            StartCoroutine(attack_music2());
        }
    }

    //attack
    public IEnumerator attack_rain()
    {
        ActionAreaUI.Instance.changearea(rain_ActionAreaSize);
        float elapsedTime = 0;
        // Read once, so every rain bullet spawns relative to where the top wall was when the
        // pattern started.
        Vector2 centertPos = ActionAreaUI.Instance.Collider2D_top.transform.position;

        Vector2 areasize = rain_ActionAreaSize / 2;

        // The wait comes before each spawn. Duration 3 with interval 0.5 gives six bullets,
        // because elapsed values 0 to 2.5 all pass the check.
        while (elapsedTime < rain_DurationTime)
        {
            yield return new WaitForSeconds(rain_IntervalTime);
            elapsedTime += rain_IntervalTime;

            Bullet bullet = FightManager.Instance.GetPooledObject();
            bullet.Initialize(enemyData.bulletData[0]);
            if (ifBulletZeroHurt)
            {
                bullet.damage = 0;
            }

            // x varies by up to half the area width around the top center while y stays fixed, so
            // the bullets form a row along the top.
            Vector2 randomPos = new Vector2(centertPos.x + rain_SkillOffset.x + Random.Range(-areasize.x, areasize.x), centertPos.y + rain_SkillOffset.y);

            bullet.transform.position = randomPos;


            // Activated only after positioning, so the bullet never shows at its reset position.
            bullet.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(rain_EndDurationTime);

        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();
    }

    public IEnumerator attack_music1()
    {
        ActionAreaUI.Instance.changearea(music1_ActionAreaSize);
        float elapsedTime = 0;


        Vector2 areasize = music1_ActionAreaSize / 2;

        while (elapsedTime < music1_DurationTime)
        {
            yield return new WaitForSeconds(music1_IntervalTime);
            elapsedTime += music1_IntervalTime;

            Bullet bullet = FightManager.Instance.GetPooledObject();
            // Gives entries 1 to 4, since the upper bound is exclusive; entry 0 is used only by
            // the rain pattern.
            int index = Random.Range(1, 5);
            bullet.Initialize(enemyData.bulletData[index]);
            if (ifBulletZeroHurt)
            {
                bullet.damage = 0;
            }
            Vector2 centertPos;

            // A bullet from the left wall gets gravity +x and falls rightward across the area, and
            // a bullet from the right gets the reverse. Gravity is global, so the latest spawn
            // sets the direction for every bullet already in flight.
            int flag = Random.Range(0, 2);
            if (flag == 0)
            {
                centertPos = ActionAreaUI.Instance.Collider2D_left.transform.position;

                Physics2D.gravity = new Vector2(9.81f, 0);
            }
            else
            {
                centertPos = ActionAreaUI.Instance.Collider2D_right.transform.position;
                Physics2D.gravity = new Vector2(-9.81f, 0);


            }


            Vector2 randomPos = new Vector2(centertPos.x + music1_SkillOffset.x, centertPos.y + music1_SkillOffset.y + Random.Range(-areasize.y, areasize.y));

            bullet.transform.position = randomPos;

            bullet.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(music1_EndDurationTime);
        // Completes and removes the tweens on the enemy's own transform before gravity is
        // restored.
        DOTween.Kill(this.transform, true);
        Physics2D.gravity = new Vector2(0, -9.81f);
        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();
    }

    public IEnumerator attack_music2()
    {
        ActionAreaUI.Instance.changearea(music2_ActionAreaSize);
        float elapsedTime = 0;


        Vector2 areasize = music2_ActionAreaSize / 2;

        while (elapsedTime < music2_DurationTime)
        {
            yield return new WaitForSeconds(music2_IntervalTime);
            elapsedTime += music2_IntervalTime;

            Bullet bullet = FightManager.Instance.GetPooledObject();
            int index = Random.Range(1, 5);
            bullet.Initialize(enemyData.bulletData[index]);
            if (ifBulletZeroHurt)
            {
                bullet.damage = 0;
            }
            Vector2 centertPos;

            // Punch of 2 on each axis over 10 seconds, with vibrato 1 and elasticity 1. Destoryit
            // kills this tween when the bullets are cleared.
            bullet.transform.DOPunchScale(new Vector3(2, 2, 2),10f,1,1);

            int flag = Random.Range(0, 2);
            if (flag == 0)
            {
                centertPos = ActionAreaUI.Instance.Collider2D_left.transform.position;

                Physics2D.gravity = new Vector2(9.81f, 0);
            }
            else
            {
                centertPos = ActionAreaUI.Instance.Collider2D_right.transform.position;
                Physics2D.gravity = new Vector2(-9.81f, 0);


            }


            Vector2 randomPos = new Vector2(centertPos.x + music2_SkillOffset.x, centertPos.y + music2_SkillOffset.y + Random.Range(-areasize.y, areasize.y));

            bullet.transform.position = randomPos;

            bullet.gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(music2_EndDurationTime);
        DOTween.Kill(this.transform, true);
        Physics2D.gravity = new Vector2(0, -9.81f);
        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();
    }


    private void OnDestroy()
    {
        // Restores default gravity if the enemy is destroyed in the middle of a pattern, for
        // example on a scene load, because a music pattern cut short never reaches its own reset.
        Physics2D.gravity = new Vector2(0, -9.81f);
    }

    public override void EnemyWowTool()
    {
        base.EnemyWowTool();
        // Lasts for the rest of the fight, since nothing in this class sets it back to false.
        ifBulletZeroHurt = true;
        DialogueImageUI.Instance.ifHaveNotListen = true;
    }


}
