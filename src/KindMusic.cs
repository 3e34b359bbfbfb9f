/// <summary>
/// Twelve sound kinds, valued 0 to 11, that IMusicController takes to play, stop or switch.
/// </summary>
public enum KindMusic
{
    PlayerBeAttacked,
    PlayerCollHit,
    PlayerCollJumpKick,
    PlayerCollKick,
    PlayerDeath,
    PlayerThreatened,
    PlayerJump,
    PlayerCompoPrepare,
    PlayerCompoExplosion,
    Background,
    GameOver,
    NextLevel
}
