/// <summary>
/// Whatever a confirm key press is handed on to; FightManager.NowButtonDownTo holds one.
/// </summary>
public interface IButtonkeydown
{
}
