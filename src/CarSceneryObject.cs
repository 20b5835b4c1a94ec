/// <summary>
/// One pooled car mesh with its loop progress, from 0 to 1, and its speed.
/// </summary>
public class CarSceneryObject
{
	public AVManagedGameObject Mesh;
	public float Rotation;
	public float Timer;
	public float Speed = 1f;

	public CarSceneryObject(AVManagedGameObject mesh) { this.Mesh = mesh; }
}
