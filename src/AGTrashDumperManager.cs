/// <summary>
/// Keeps the road's animated trash-dumper props. The tile data places none, so there is nothing to
/// animate each frame or to give back when the road is cleared.
/// </summary>
public static class AGTrashDumperManager
{
	public static void OnUpdate()
	{
	}

	public static void Release()
	{
	}
}
