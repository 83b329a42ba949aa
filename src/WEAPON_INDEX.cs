/// <summary>
/// Equipment kind of a chest prize, passed as the attribute of an equipment ChestPrice.
/// </summary>
public enum WEAPON_INDEX
{
    WEAPON_ARMOR = 0,
    WEAPON_SHIELD = 1,
    WEAPON_WEAPON = 2,
    WEAPON_HELMET = 3
}
