/// <summary>
/// Names the sounds passed to soundManager.PlayAudioClip; the windows here only pass MENU_CLICK.
/// Members are numbered by declaration order, so inserting one shifts every later value.
/// </summary>
public enum SoundIndex
{
    MENU_CLICK,
    QUEST_NEW,
    QUEST_COMPLETE,
    COLLECT_SINGLE,
    COLLECT_GOLDCORN,
    PLAYER_ATTACK1,
    PLAYER_ATTACK2,
    MOUSE_ATTACK1,
    MOUSE_ATTACK2,
    MOUSE_DIE,
    SNAKE_ATTACK1,
    SNAKE_ATTACK2,
    SNAKE_DIE,
    SQUIRREL_ATTACK1,
    SQUIRREL_ATTACK2,
    SQUIRREL_DIE,
    WOLF_ATTACK1,
    WOLF_ATTACK2,
    WOLF_DIE,
    BADGER_ATTACK1,
    BADGER_ATTACK2,
    BADGER_DIE,
    CHILD_NEED,
    CHILD_CALL,
    DIGGING
}
