/// <summary>
/// Menu replies for reactToUserMenuChoice; NONE matches no branch, so nothing happens.
/// </summary>
public enum UserChoice
{
    NONE,
    PLAY_NEXT_STAGE,
    FINISH,
    REPLAY,
    MENU
}
