/// <summary>
/// Three item kinds, Coin, Power and Heart, with values 0 to 2.
/// </summary>
public enum TypeItem
{
    Coin,
    Power,
    Heart
}
