/// <summary>
/// One sentiment sprite of an actor, kept in Dialogue_Actor.sentimentList.
/// </summary>
[System.Serializable]
public class sentimentSprite
{
}
