/// <summary>
/// Twenty-three pooling keys with values 0 to 22, including Enemy1 to Enemy4 and the Coin, Heart
/// and Power items.
/// </summary>
public enum TypePooling
{
    ShatteredGround,
    SmokeHitPlayer,
    SmokeHitEnemy,
    SoulSkullGreen,
    SoulSkullRed,
    SoulSkullBlue,
    Enemy1,
    Enemy2,
    Enemy3,
    Enemy4,
    JumpKickEffect,
    PlayerKick,
    PlayerHit,
    PlayerCompoStart,
    PlayerCompoExplo,
    EnemyHit,
    EnemyKick,
    EnemyKnock,
    EatHeart,
    Coin,
    Heart,
    Power,
    EffectDieEnemy
}
