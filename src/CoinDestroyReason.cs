/// <summary>
/// Why a coin goes back to the pool.
/// </summary>
public enum CoinDestroyReason
{
	DEFAULT,
	PLAYER_PICKUP
}
