/// <summary>
/// Two directions, Left and Right, with values 0 and 1.
/// </summary>
public enum TypeForce
{
    Left,
    Right

}
