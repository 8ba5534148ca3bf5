/*
 * Runs the battle loop as a singleton. During the player's turn, Update moves the selection across
 * the action buttons and confirms one with Enter or Space. Input is then blocked until
 * EnemyAttackFinish clears the bullets and resets the selection, the heart and the action area. It
 * spawns bullets as its own children so they can be found and destroyed together, and it relays
 * player and enemy death through static events.
 */
using UnityEngine;

public class FightManager : Singleton<FightManager>
{
    public Canvas worldUIcanvas;
    public TMPro.TextMeshProUGUI InforShowText;
    public ActionUIButton[] actionUIButtons;
    public int SelectActionButtonNum;
    public IButtonkeydown NowButtonDownTo;
    public bool ifPlayerTurn;
    public bool actionButtonDown;
    public Enemy nowEnemy;

    public delegate void voidDelegate();
    /// <summary>
    /// Static, so subscriptions outlive any one manager; Enemy adds its handler on enable and
    /// removes it on disable.
    /// </summary>
    public static event voidDelegate Event_PlayerDeath;
    public static event voidDelegate Event_EnemyDeath;

    // action //

    #region action

    public void ShowInforShowText(string text)
    {
        // Once mercy points reach the threshold, the passed text is ignored and the enemy's mercy
        // text shows in yellow. This needs nowEnemy, which Enemy.EnemyCreate sets.
        if (nowEnemy.curMercyActPoint >= nowEnemy.enemyData.NeedMercyActPoint)
        {
            InforShowText.text = nowEnemy.enemyData.MercyText;
            InforShowText.color = Color.yellow;
        }
        else
        {

            InforShowText.color = Color.white;
            InforShowText.text = " * " + text;
        }
        InforShowText.gameObject.SetActive(true);

    }

    public void HideInforShowText()
    {
        InforShowText.text = "";
        InforShowText.gameObject.SetActive(false);
    }

    public Bullet BulletPrefab;
    /// <summary>
    /// Instantiates a new bullet on every call. Parenting it under this transform is what lets
    /// KillAllBullet find it.
    /// </summary>
    public Bullet GetPooledObject()
    {
        return Instantiate(BulletPrefab,transform);
    }



    private void KillAllBullet()
    {
        // Without arguments, GetComponentsInChildren skips inactive objects, so only active
        // bullets are collected.
        Bullet[] childObjects = transform.GetComponentsInChildren<Bullet>();
        if (childObjects.Length>0)
        {
            for (int i = 0; i < childObjects.Length; i++)
            {
                childObjects[i].Destoryit();
            }
        }
    }

    #endregion

    #region untiy function

    private void Start()
    {
        ifPlayerTurn = true;
        actionButtonDown = false;

        SelectActionButtonNum = 0;
        actionUIButtons[SelectActionButtonNum].SelectIn();

        PlayerHeart.Instance.CalmDown();
    }


    private void Update()
    {
        if (ifPlayerTurn && !actionButtonDown)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                // Set before the button reacts, so further keys are ignored until
                // EnemyAttackFinish clears it.
                actionButtonDown = true;

                actionUIButtons[SelectActionButtonNum].keyDownEnter();


            }
            if ((Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)))
            {
                actionUIButtons[SelectActionButtonNum].SelectReset();

                SelectActionButtonNum++;
                // The selection wraps around: with four buttons, index 3 moves right to 0, and
                // moving left from 0 gives 3.
                if (SelectActionButtonNum >= actionUIButtons.Length)
                {
                    SelectActionButtonNum = 0;
                }
                actionUIButtons[SelectActionButtonNum].SelectIn();


            }
            if ((Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)))
            {
                actionUIButtons[SelectActionButtonNum].SelectReset();
                SelectActionButtonNum--;
                if (SelectActionButtonNum < 0)
                {
                    SelectActionButtonNum = actionUIButtons.Length - 1;
                }
                actionUIButtons[SelectActionButtonNum].SelectIn();
            }
        }
    }

    private void FixedUpdate()
    {

    }

    #endregion


    public void EnemyTurn()
    {
        nowEnemy.EnemyAttack();
    }

    public void EnemyAttackFinish()
    {

        // Bullets are cleared first, then input and the selection return to the first button.
        KillAllBullet();

        ifPlayerTurn = true;
        actionButtonDown = false;

        actionUIButtons[SelectActionButtonNum].SelectReset();
        SelectActionButtonNum = 0;
        actionUIButtons[SelectActionButtonNum].SelectIn();
        PlayerHeart.Instance.CalmDown();
        ActionAreaUI.Instance.resetarea();

    }

    public void PlayerDeath()
    {
        worldUIcanvas.gameObject.SetActive(false);
        // The event is null when it has no subscribers, so it is checked before raising.
        if (Event_PlayerDeath !=null)
        {
            Event_PlayerDeath();
        }
    }
    public void EnemyDeath()
    {
        if (Event_EnemyDeath != null)
        {
            Event_EnemyDeath();
        }
    }
}
