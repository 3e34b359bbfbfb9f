/// <summary>
/// Three enemy attack kinds plus None, valued 0 to 3.
/// </summary>
public enum StateEnemyAttack
{
    Hit,
    Kick,
    Knock,
    None
}
