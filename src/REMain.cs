/// <summary>
/// Developer test flags: in testing mode the run speed is held at TestingSpeed (nudged with the
/// comma and period keys) unless IsIncrementingSpeed lets it grow as usual.
/// </summary>
public static class REMain
{
	public static bool IsInTestingMode = false;
	public static bool IsIncrementingSpeed = false;
	public static float TestingSpeed = 0.4f;
}
