/*
 * Holds a fixed version string that any code can read as a static field.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
	public static readonly string version = "1.0.0";
}
