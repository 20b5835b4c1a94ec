/*
 * Fixed integer ids for playable characters, bikes and gliders, in both const and enum form, so
 * callers can use either and cast between them. Characters run 0 to 19, while bikes and gliders
 * share a separate 0 to 17 numbering.
 */
using UnityEngine;

/// <summary>
/// Holds only constants and nested enums, with no instance state or Unity callbacks of its own.
/// </summary>
public class BMXCharacterBikeIds : MonoBehaviour {
	public const int BMX_BOY = 0;
	public const int ERIC = 1;
	public const int TRENDY_BOY = 2;
	public const int BMX_GIRL = 3;
	public const int NINJA = 4;
	public const int DAREDEVIL = 5;
	public const int CHEETAH = 6;
	public const int ROBOT = 7;
	public const int SAM = 8;
	public const int MONKEY = 9;
	public const int ERICA = 10;
	public const int COREY = 11;
	public const int WRESTLER = 12;
	public const int BABYMETAL = 13;
	public const int FOOTBALLER = 14;
	public const int SANTA = 15;
	public const int SKELETON = 16;
	public const int SKELETON_MENU = 17;
	public const int MOTO = 18;
	public const int COWBOY = 19;

	/// <summary>
	/// Each member equals the const of the same name above, so (int)Characters.ROBOT == ROBOT == 7,
	/// and changing one without the other breaks that equality.
	/// </summary>
	public enum Characters {
		BMX_BOY = 0,
		ERIC = 1,
		TRENDY_BOY = 2,
		BMX_GIRL = 3,
		NINJA = 4,
		DAREDEVIL = 5,
		CHEETAH = 6,
		ROBOT = 7,
		SAM = 8,
		MONKEY = 9,
		ERICA = 10,
		COREY = 11,
		WRESTLER = 12,
		BABYMETAL = 13,
		FOOTBALLER = 14,
		SANTA = 15,
		SKELETON = 16,
		SKELETON_MENU = 17,
		MOTO = 18,
		COWBOY = 19
	};

	/// <summary>
	/// Bike ids do not line up with character ids: CHEETAH is character 6 but BMX_CHEETAH_BIKE is
	/// 4, and COWBOY is 19 but its bike is 17. A character id therefore cannot index bikes
	/// directly, and SKELETON_MENU and MOTO have no bike entry.
	/// </summary>
	public enum Bikes {
		BMX_BOY_BIKE = 0,
		BMX_ERIC_BIKE = 1,
		BMX_GIRL_BIKE = 2,
		BMX_NINJA_BIKE = 3,
		BMX_CHEETAH_BIKE = 4,
		BMX_DAREDEVIL_BIKE = 5,
		BMX_HIPSTER_BIKE = 6,
		BMX_ROBOT_BIKE = 7,
		BMX_SAM_BIKE = 8,
		BMX_MONKEY_BIKE = 9,
		BMX_ERICA_BIKE = 10,
		BMX_COREY_BIKE = 11,
		BMX_WRESTLER_BIKE = 12,
		BMX_BABYMETAL_BIKE = 13,
		BMX_FOOTBALLER_BIKE = 14,
		BMX_SANTA_BIKE = 15,
		BMX_SKELETON_BIKE = 16,
		BMX_COWBOY_BIKE = 17
	};
	/// <summary>
	/// These have the same values as the Bikes enum, but from 9 on the const names drop the BMX_
	/// prefix that the enum members keep.
	/// </summary>
	public const int BMX_BOY_BIKE = 0;
	public const int BMX_ERIC_BIKE = 1;
	public const int BMX_GIRL_BIKE = 2;
	public const int BMX_NINJA_BIKE = 3;
	public const int BMX_CHEETAH_BIKE = 4;
	public const int BMX_DAREDEVIL_BIKE = 5;
	public const int BMX_HIPSTER_BIKE = 6;
	public const int BMX_ROBOT_BIKE = 7;
	public const int BMX_SAM_BIKE = 8;
	public const int MONKEY_BIKE = 9;
	public const int ERICA_BIKE = 10;
	public const int COREY_BIKE = 11;
	public const int WRESTLER_BIKE = 12;
	public const int BABYMETAL_BIKE = 13;
	public const int FOOTBALLER_BIKE = 14;
	public const int SANTA_BIKE = 15;
	public const int SKELETON_BIKE = 16;
	public const int COWBOY_BIKE = 17;

	/// <summary>
	/// Glider ids reuse the bike numbering one for one; for example, BMX_HIPSTER_GLIDER and
	/// BMX_HIPSTER_BIKE are both 6.
	/// </summary>
	public const int BMX_BOY_GLIDER = 0;
	public const int BMX_ERIC_GLIDER = 1;
	public const int BMX_GIRL_GLIDER = 2;
	public const int BMX_NINJA_GLIDER = 3;
	public const int BMX_CHEETAH_GLIDER = 4;
	public const int BMX_DAREDEVIL_GLIDER = 5;
	public const int BMX_HIPSTER_GLIDER = 6;
	public const int BMX_ROBOT_GLIDER = 7;
	public const int SAM_GLIDER = 8;
	public const int MONKEY_GLIDER = 9;
	public const int ERICA_GLIDER = 10;
	public const int COREY_GLIDER = 11;
	public const int WRESTLER_GLIDER = 12;
	public const int BABYMETAL_GLIDER = 13;
	public const int FOOTBALLER_GLIDER = 14;
	public const int SANTA_GLIDER = 15;
	public const int SKELETON_GLIDER = 16;
	public const int COWBOY_GLIDER = 17;
}
