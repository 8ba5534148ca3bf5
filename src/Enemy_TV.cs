/*
 * Enemy with three attacks picked at random. They are paired falling bullets from the top, a half
 * circle of bullets that home in one by one, and a fire pattern that spawns bullets on the area's
 * edges and sends them at the heart. Each attack ends by clearing the attack animation and calling
 * EnemyAttackFinish, which destroys every remaining bullet. An item drops HP to 0.1, so the next
 * damaging hit defeats it.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Enemy_TV : Enemy
{



    [Header("SkillSetting")]


    [Header("Skill_Lightnigh")]

    public Vector2 Lightning_ActionAreaSize;

    public float Lightning_DurationTime;
    public float Lightning_IntervalTime;
    public float Lightning_EndDurationTime;
    public Vector2 Lightning_SkillOffset;

    [Header("Skill_goodjob")]
    public Vector2 goodJob_ActionAreaSize;


    [Header("fire")]
    public float fire_EndDurationTime;

    public override void EnemyAttack()
    {
        base.EnemyAttack();
        // Checked again because the base method's early return on death does not end this
        // override.
        if (ifDeath)
        {
            return;
        }

        int index = Random.Range(0, 3);
        if (index == 0)
        {
            StartCoroutine(Lightning());
        }
        else if (index == 1)
        {
            StartCoroutine(GoodJob());
        }
        else if (index == 2)
        {
            StartCoroutine(fire());
        }
    }


    private IEnumerator Lightning()
    {
        ActionAreaUI.Instance.changearea(Lightning_ActionAreaSize);
        float elapsedTime = 0;
        Vector2 centertPos = ActionAreaUI.Instance.Collider2D_top.transform.position;

        Vector2 areasize = Lightning_ActionAreaSize / 2;

        while (elapsedTime < Lightning_DurationTime)
        {
            yield return new WaitForSeconds(Lightning_IntervalTime);
            elapsedTime += Lightning_IntervalTime;

            // Two bullets per tick, from entries 0 and 1, each with its own random x along the top
            // wall. As in the other timed patterns, the wait comes before each spawn.
            Bullet bullet = FightManager.Instance.GetPooledObject();
            Bullet bullet2 = FightManager.Instance.GetPooledObject();
            bullet.Initialize(enemyData.bulletData[0]);
            bullet2.Initialize(enemyData.bulletData[1]);

            Vector2 randomPos = new Vector2(centertPos.x + Lightning_SkillOffset.x + Random.Range(-areasize.x, areasize.x), centertPos.y + Lightning_SkillOffset.y);

            bullet.transform.position = randomPos;

            bullet.gameObject.SetActive(true);

            randomPos = new Vector2(centertPos.x + Lightning_SkillOffset.x + Random.Range(-areasize.x, areasize.x), centertPos.y + Lightning_SkillOffset.y);

            bullet2.transform.position = randomPos;

            bullet2.gameObject.SetActive(true);

        }

        yield return new WaitForSeconds(Lightning_EndDurationTime);
        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();

    }

    private IEnumerator GoodJob()
    {
        ActionAreaUI.Instance.changearea(goodJob_ActionAreaSize);
        yield return new WaitForSeconds(1.2f);

        int numberOfPoints = 10;
        // Ten points 180/10 = 18 degrees apart cover 0 to 162 degrees; i = 5 gives 90 degrees, 20
        // units straight above the enemy. The points are placed around the enemy, not around the
        // action area.
        float circleRadius = 20f;

        Bullet[] bullets = new Bullet[numberOfPoints];
        float angleStep = Mathf.PI / numberOfPoints; // Half circle

        // Loop through the angles from 0 to half circle radians
        for (int i = 0; i < numberOfPoints; i++)
        {
            // Calculate the angle
            float angle = i * angleStep;

            // Calculate the new position for the game object
            float x = transform.position.x + circleRadius * Mathf.Cos(angle);
            float y = transform.position.y + circleRadius * Mathf.Sin(angle);

            bullets[i] = FightManager.Instance.GetPooledObject();
            bullets[i].Initialize(enemyData.bulletData[Random.Range(0, enemyData.bulletData.Length)]);

            bullets[i].transform.position = new Vector2(x, y);
            bullets[i].gameObject.SetActive(true);

        }

        // One bullet launches per second toward the heart's position at launch time and arrives 2
        // seconds later. The final 2-second wait lets the last one land, so the pattern takes
        // about 13.2 seconds in all.
        for (int i = 0; i < numberOfPoints; i++)
        {
            yield return new WaitForSeconds(1);

            bullets[i].transform.DOMove(PlayerHeart.Instance.transform.position, 2);
        }
        yield return new WaitForSeconds(2);





        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        FightManager.Instance.EnemyAttackFinish();

    }



    private IEnumerator fire()
    {
        // Swaps the generic attack flag for the fire animation flag; both flags are cleared at the
        // end.
        animator.SetBool("Attack", false);
        animator.SetBool("FireAttack", true);
        // Reuses the GoodJob area size, and below it uses Lightning_IntervalTime as the spawn
        // interval. fire_EndDurationTime is the total spawning time, not a closing delay.
        ActionAreaUI.Instance.changearea(goodJob_ActionAreaSize);

        yield return new WaitForSeconds(1.2f);

        Vector2[] vecpos = new Vector2[4];

        vecpos[0] = ActionAreaUI.Instance.Collider2D_top.transform.position;
        vecpos[1] = ActionAreaUI.Instance.Collider2D_left.transform.position;
        vecpos[2] = ActionAreaUI.Instance.Collider2D_buttom.transform.position;
        vecpos[3] = ActionAreaUI.Instance.Collider2D_right.transform.position;


        float elapsedTime = 0;

        while (elapsedTime < fire_EndDurationTime)
        {
            yield return new WaitForSeconds(Lightning_IntervalTime);
            elapsedTime += Lightning_IntervalTime;
            int flag = Random.Range(0, 4);

            int index1;
            int index2;

            // Each pair is a neighbouring pair in the order top, left, bottom, right, wrapping
            // back to top. Each point therefore lies on a line between two adjacent wall
            // positions; flag 3 with t 0.5 gives the midpoint of right and top.
            if (flag == 0)
            {
                index1 = 0;
                index2 = 1;
            }
            else if (flag == 1)
            {
                index1 = 1;
                index2 = 2;

            }
            else if (flag == 2)
            {
                index1 = 2;
                index2 = 3;
            }
            else
            {
                index1 = 3;
                index2 = 0;
            }

            float t = Random.Range(0.0f, 1.0f);
            Vector3 targetPosition = Vector3.Lerp(vecpos[index1], vecpos[index2], t);



            Bullet bullet = FightManager.Instance.GetPooledObject();
            bullet.Initialize(enemyData.bulletData[Random.Range(0, enemyData.bulletData.Length)]);


            bullet.transform.position = targetPosition;

            bullet.gameObject.SetActive(true);

            // Gravity scale is zero, so only the impulse and the tween move the bullet. The
            // impulse has magnitude 2 along the direction from the enemy, not from the bullet, to
            // the heart.
            bullet.GetComponent<Rigidbody2D>().gravityScale = 0;
            bullet.GetComponent<Rigidbody2D>().AddForce((PlayerHeart.Instance.transform.position - transform.position).normalized * 2, ForceMode2D.Impulse);
            bullet.transform.DOMove(PlayerHeart.Instance.transform.position, 2);

        }

        // There is no closing wait, so the turn ends right after the last spawn and
        // EnemyAttackFinish destroys any bullets still in flight.
        ifAttacking = false;
        animator.SetBool("Attack", ifAttacking);
        animator.SetBool("FireAttack", false);

        FightManager.Instance.EnemyAttackFinish();

    }

    public override void EnemyWowTool()
    {
        base.EnemyWowTool();
        // Any later deleteHP of 0.1 or more brings curHP to zero or below and kills the enemy.
        curHP = 0.1f;
    }






}
