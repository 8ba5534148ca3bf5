/*
 * Wolf enemy whose attack is a bullet rain. After the base attack it starts a coroutine that
 * resizes the battle area and spawns pooled bullets at fixed intervals. The bullets appear at
 * random x positions on a line set by the top edge collider plus rain_SkillOffset. Then it waits,
 * ends the attack animation and tells FightManager the attack is done. Its mercy tool sets the act
 * points straight to the amount the enemy needs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Wolf : Enemy
{
    [Header("Skill_Rain")]
    public Vector2 rain_ActionAreaSize;
    public float rain_DurationTime;
    public float rain_IntervalTime;
    public float rain_EndDurationTime;
    public Vector2 rain_SkillOffset;
    public override void EnemyAttack()
    {
        base.EnemyAttack();
        if (ifDeath) { return; }
        StartCoroutine(attack_rain());
    }

    public IEnumerator attack_rain()
    {
        ActionAreaUI.Instance.changearea(rain_ActionAreaSize);
        float elapsedTime = 0;
        Vector2 centertPos = ActionAreaUI.Instance.Collider2D_top.transform.position;
        // Half the area size, so random x spans the full target width centered on the top
        // collider; for example, width 8 gives -4 to 4.
        Vector2 areasize = rain_ActionAreaSize / 2;
        // Time is counted in intervals, not measured; for example, duration 3 with interval 0.5
        // spawns 6 bullets before the end wait.
        while (elapsedTime < rain_DurationTime)
        {
            yield return new WaitForSeconds(rain_IntervalTime);

            elapsedTime += rain_IntervalTime;

            Bullet b = FightManager.Instance.GetPooledObject();
            b.Initialize(enemyData.bulletData[0]);

            Vector2 actionP = new Vector2(centertPos.x + rain_SkillOffset.x + Random.Range(-areasize.x, areasize.x), centertPos.y + rain_SkillOffset.y);
            b.transform.position = actionP;
            b.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(rain_EndDurationTime);
        ifAttacking = false;
        animator.SetBool("Attack",ifAttacking);
        FightManager.Instance.EnemyAttackFinish();

    }

    /// <summary>
    /// Same timing and finish steps as attack_rain, but spawns nothing.
    /// </summary>
    public IEnumerator attack1()
    {
        ActionAreaUI.Instance.changearea(rain_ActionAreaSize);
        float elapsedTime = 0;

        while (elapsedTime < rain_DurationTime)
        {
            yield return new WaitForSeconds(rain_IntervalTime);
            elapsedTime += rain_IntervalTime;
        }


        yield return new WaitForSeconds(rain_EndDurationTime);
        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();
    }

    public override void EnemyWowTool()
    {
        base.EnemyWowTool();
        curMercyActPoint = enemyData.NeedMercyActPoint;

    }
}
