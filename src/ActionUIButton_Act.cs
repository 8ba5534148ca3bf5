/*
 * Runs the act submenu. On enter it fills the option labels from the current enemy's act dialogue,
 * shows the panel and puts the heart by the first option. Update then moves the selection around a
 * 2x2 grid and, on confirm, either shows the enemy's read info or applies the chosen act's points,
 * text and dialogue line. A second confirm, while ifResolved is set, hides the result and starts
 * the enemy turn. ifkeyDownEntercheck marks the choosing phase and ifResolved the result phase;
 * Update checks choosing first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionUIButton_Act : ActionUIButton
{

    public GameObject ActionUI;
    public ActActionUIButton[] ActActionUIButtons;
    /// <summary>
    /// Slot 0 is the read option; any slot n of 1 or more maps to actDialogueText[n - 1].
    /// </summary>
    public int selectActActionUIButtonNum;
    

    public bool ifkeyDownEntercheck = false;

    /// <summary>
    /// Added to an option's heart anchor, this puts the heart half a unit left of it and a little
    /// above.
    /// </summary>
    public Vector2 offset = new Vector2(-0.5f,0.3f);


    bool ifResolved = false;
    void Start()
    {
        ActionUI.SetActive(false);
    }

    public override void keyDownEnter()
    {
        // Starts at 1 because slot 0 keeps its read label; slot i shows entry i - 1, so the enemy
        // data needs at least ActActionUIButtons.Length - 1 act entries.
        for(int i = 1; i < ActActionUIButtons.Length; i++)
        {
            ActActionUIButtons[i].SetShowTitle("* " + Singleton<FightManager>.Instance.nowEnemy.enemyData.actDialogueText[i - 1].showText);
        }
        ifResolved = false;
        ActionUI.SetActive(true);
        selectActActionUIButtonNum = 0;
        PlayerHeart.Instance.transform.position = ActActionUIButtons[selectActActionUIButtonNum].getHeartPos() + offset;
        ifkeyDownEntercheck = true;
    }

    private void Update()
    {
        if (ifkeyDownEntercheck)
        {
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                ifkeyDownEntercheck = false;
                ifResolved = true;
                ActionUI.SetActive(false);
                // Moves the heart to z = 100 while the result text is on screen.
                PlayerHeart.Instance.transform.position = new Vector3(0,0,100);

                Enemy nowenemy = Singleton<FightManager>.Instance.nowEnemy;
                if (selectActActionUIButtonNum == 0)
                {
                    Singleton<FightManager>.Instance.ShowInforShowText(nowenemy.enemyData.ReadInfor);
                    Singleton<DialogueImageUI>.Instance.gameObject.SetActive(false);
                }
                else
                {
                    // Turns the slot number into an act entry index; for example, slot 2 becomes
                    // entry 1.
                    selectActActionUIButtonNum--;
                    ActDialogueText adt = nowenemy.enemyData.actDialogueText[selectActActionUIButtonNum];
                    // The enemy's per-act counter picks which response is used. Points and text
                    // both read the current count before it is incremented, so repeating an act
                    // steps through its responses.
                    nowenemy.curMercyActPoint += adt.getMercyActPoint(nowenemy.curIndecofActDialogueText[selectActActionUIButtonNum]);
                    Singleton<FightManager>.Instance.ShowInforShowText(adt.getInforShowText(nowenemy.curIndecofActDialogueText[selectActActionUIButtonNum]));
                    nowenemy.curIndecofActDialogueText[selectActActionUIButtonNum]++;
                    Singleton<DialogueImageUI>.Instance.gameObject.SetActive(true);
                    Singleton<DialogueImageUI>.Instance.SetText(adt.getRandomdialogueText());
                }
            }
            else if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                // Right and left both swap within a row (0 and 1, 2 and 3), while up and down swap
                // between rows (0 and 2, 1 and 3). Any other slot number is left unchanged, though
                // the heart is still repositioned.
                if (selectActActionUIButtonNum == 0) { selectActActionUIButtonNum = 1; }
                else if (selectActActionUIButtonNum == 1) { selectActActionUIButtonNum = 0; }
                else if(selectActActionUIButtonNum == 2) { selectActActionUIButtonNum = 3; }
                else if (selectActActionUIButtonNum == 3) { selectActActionUIButtonNum = 2; }
                PlayerHeart.Instance.transform.position = ActActionUIButtons[selectActActionUIButtonNum].getHeartPos() + offset;
            }
            // This and the next two checks are separate ifs rather than part of the confirm chain,
            // so a direction pressed in the same frame as confirm still changes the selection and
            // moves the heart.
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (selectActActionUIButtonNum == 0) { selectActActionUIButtonNum = 1; }
                else if (selectActActionUIButtonNum == 1) { selectActActionUIButtonNum = 0; }
                else if (selectActActionUIButtonNum == 2) { selectActActionUIButtonNum = 3; }
                else if (selectActActionUIButtonNum == 3) { selectActActionUIButtonNum = 2; }
                PlayerHeart.Instance.transform.position = ActActionUIButtons[selectActActionUIButtonNum].getHeartPos() + offset;
            }
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (selectActActionUIButtonNum == 0) { selectActActionUIButtonNum = 2; }
                else if (selectActActionUIButtonNum == 1) { selectActActionUIButtonNum = 3; }
                else if (selectActActionUIButtonNum == 2) { selectActActionUIButtonNum = 0; }
                else if (selectActActionUIButtonNum == 3) { selectActActionUIButtonNum = 1; }
                PlayerHeart.Instance.transform.position = ActActionUIButtons[selectActActionUIButtonNum].getHeartPos() + offset;
            }
            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (selectActActionUIButtonNum == 0) { selectActActionUIButtonNum = 2; }
                else if (selectActActionUIButtonNum == 1) { selectActActionUIButtonNum = 3; }
                else if (selectActActionUIButtonNum == 2) { selectActActionUIButtonNum = 0; }
                else if (selectActActionUIButtonNum == 3) { selectActActionUIButtonNum = 1; }
                PlayerHeart.Instance.transform.position = ActActionUIButtons[selectActActionUIButtonNum].getHeartPos() + offset;
            }
        }
        else if (ifResolved)
        {
            // Closes the result text and passes the turn to the enemy.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            {
                ifkeyDownEntercheck = false;
                ifResolved = false;
                Singleton<FightManager>.Instance.HideInforShowText();
                Singleton<FightManager>.Instance.EnemyTurn();
            }
        }



        
    }


}
