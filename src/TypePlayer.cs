/// <summary>
/// Six player variants, Normal first, with values 0 to 5.
/// </summary>
public enum TypePlayer
{
    Normal,
    AddCloak,
    AddPunch,
    AddHat,
    AddArmor,
    AddSword
}
