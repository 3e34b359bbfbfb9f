/// <summary>
/// Four enemy kinds, Enemy1 to Enemy4, with values 0 to 3.
/// </summary>
public enum TypeEnemy
{
    Enemy1,
    Enemy2,
    Enemy3,
    Enemy4
}
