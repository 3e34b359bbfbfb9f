/// <summary>
/// Two-way side choice, Left or Right, with values 0 and 1.
/// </summary>
public enum PosAppear
{
    Left,
    Right
}
