/// <summary>
/// Nine player states; SetBloodEnemy in IBloodEnemy receives one as the attacker's state.
/// </summary>
public enum StatePlayer
{
    JumpKick,
    Kick,
    Hit,
    Go,
    Idle,
    Jump,
    Die,
    Compo,
    Else
}
