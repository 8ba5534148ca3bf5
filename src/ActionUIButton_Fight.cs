/*
 * Runs the attack timing bar. On enter it shows the bar, reads its length from the battle area's
 * current width, and resets the white block to its start. Each frame the block then slides right
 * until a confirm press or the far edge. The block's distance from the bar's middle picks a damage
 * ratio, which goes to PlayerHeart.PlayerAttack before the enemy turn starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionUIButton_Fight : ActionUIButton
{
    public GameObject FightUI;
    public GameObject FightWhiteBlock;
    Vector3 FightWhiteBlockstartPos;

    public float speed;

    public bool ifkeyDownEntercheck = false;
    bool ifResolved = false;

    float arealength;
    void Start()
    {
        FightWhiteBlockstartPos = FightWhiteBlock.transform.position;
    }

    public override void keyDownEnter()
    {
        ifResolved = false;
        FightUI.SetActive(true);
        arealength = ActionAreaUI.Instance.fatherTrans.sizeDelta.x;
        FightWhiteBlock.transform.position = FightWhiteBlockstartPos;
        ifkeyDownEntercheck = true;
    }

    private void Update()
    {
        float ratio = 0;
        if (ifkeyDownEntercheck)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                ifkeyDownEntercheck = false;
                ifResolved = true;
                // Distance from the arena middle; e.g. width 20 with the block 12 in gives |10 -
                // 12| = 2, so ratio is 0.5.
                float distance = Mathf.Abs (arealength / 2 - (FightWhiteBlock.transform.position.x - FightWhiteBlockstartPos.x));
                // Ratio bands: within 1 unit of the middle gives 1, up to 4.5 gives 0.5, up to 9
                // gives 0.3, and anything farther gives 0.2.
                if (distance <= 1)
                {
					ratio = 1f;
                }
                else if (distance <= 4.5) { ratio = 0.5f;  }
                else if (distance <= 9) { ratio = 0.3f; }
				else { ratio = 0.2f; }

			}
            else
            {
                ratio = 0f;
                // Moves by speed once per rendered frame, with no deltaTime scaling.
                FightWhiteBlock.transform.position += new Vector3(speed, 0, 0);
                // Reaching the far edge without a press resolves with ratio 0.
                if(FightWhiteBlock.transform.position.x >= FightWhiteBlockstartPos.x + arealength)
                {
                    ifkeyDownEntercheck = false;
                    ifResolved = true;
                }
                // The early return skips resolution in the frame the edge is reached; it runs on
                // the next frame, with ratio again 0.
                return;

            }
        }
        // After an edge timeout ratio is 0, so PlayerAttack deals 0 damage and the enemy turn
        // still starts.
        if(ifResolved)
        {
            ifResolved = false;

			Singleton<PlayerHeart>.Instance.PlayerAttack(ratio);
			FightUI.SetActive(false);
			Singleton<FightManager>.Instance.EnemyTurn();

		}


    }
    
}
