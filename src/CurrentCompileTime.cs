using UnityEngine;

/// <summary>
/// Purpose of this file is to get the current compile time to be used within assets. It needs to be the only thing in the file.
/// </summary>
public static class CurrentCompileTime
{
	/// <summary>
	/// Build timestamp held as a literal string; nothing parses it here.
	/// </summary>
	public static readonly string Time = "04/20/2015 10:27:40";
}
