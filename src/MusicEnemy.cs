/// <summary>
/// Five enemy sound values, CollHit to Threatened, numbered 0 to 4.
/// </summary>
public enum MusicEnemy
{
    CollHit,
    CollKick,
    CollKnock,
    FlyStick,
    Threatened
}
