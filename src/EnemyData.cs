/*
 * Serializable dialogue and enemy settings edited in the Inspector; EnemyData assets are created
 * through the asset menu. The ActDialogueText getters fall back to 0, null or the last entry when
 * given an out-of-range index.
 */
using UnityEngine;

[System.Serializable]
public class ActDialogueText
{
    public string showText;

    public int[] MercyActPoint;
    public string[] RandomdialogueText; //string[]
    public string[] InforShowText; //string[]

    public int getMercyActPoint(int index)
    {
        if (index >= MercyActPoint.Length || index < 0)
        {
            return 0;
        }
        else
        {
            return MercyActPoint[index];
        }
    }
    public string getRandomdialogueText()
    {
        int index = Random.Range(0, RandomdialogueText.Length);
        // For an empty array Random.Range(0, 0) returns 0, which fails the bound check and yields
        // null.
        if (index >= RandomdialogueText.Length || index < 0)
        {
            return null;
        }
        else
        {
            return RandomdialogueText[index];
        }
    }
    public string getInforShowText(int index)
    {
        // Indices past the end clamp to the last entry: with 3 entries, index 5 gives entry 2. The
        // array must not be empty.
        if (index >= InforShowText.Length)
        {
            return InforShowText[InforShowText.Length - 1];
        }
        else
        {
            if (index < 0)
            {
                return null;
            }
            else
            {
                return InforShowText[index];
            }
        }
    }





}


[CreateAssetMenu(fileName = "NewEnemyData", menuName = "CreateOwnerObj/EnemyData")]
public class EnemyData : ScriptableObject
{

    public float MaxHP;


    public string ReadInfor;

    public string MercyText;
    public string ItemToolText;
    public string WhenuseToolSayText;

    public ActDialogueText[] actDialogueText = new ActDialogueText[3];

    /// <summary>
    /// Subclasses index this array directly; Enemy_CloudMusic uses entries 0 to 4, so it needs at
    /// least five.
    /// </summary>
    public BulletData[] bulletData;
    public string[] RandomdialogueText;
    public int NeedMercyActPoint;
   

}
