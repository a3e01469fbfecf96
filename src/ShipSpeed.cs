/// <summary>
/// The speed the player asks of the ship: right half FAST, left half SLOW, no touch NORMAL.
/// </summary>
public enum ShipSpeed
{
    FAST,
    NORMAL,
    SLOW
}
