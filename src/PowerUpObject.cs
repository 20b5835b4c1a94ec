/// <summary>
/// A power-up placed in a cell: its pooled object and its type.
/// </summary>
public class PowerUpObject
{
	public AVManagedGameObject mesh;
	public PowerUpType type;

	public PowerUpObject(AVManagedGameObject mesh, PowerUpType type)
	{
		this.mesh = mesh;
		this.type = type;
	}
}
