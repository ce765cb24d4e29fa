/// <summary>
/// A truck: drives at the player and resets like a rickshaw.
/// </summary>
public class TruckMovement : RickshawMovement
{
}
