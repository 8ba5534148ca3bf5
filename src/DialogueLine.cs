/// <summary>
/// One line of dialogue, kept in DialogueManager.LineList.
/// </summary>
[System.Serializable]
public class DialogueLine
{
}
