/*
 * Holds the Resources-relative paths of the bike, hang-glider and character prefabs as string
 * constants. BMXCharaceBikeManager copies them into BMXCharacterAssetData entries, and each
 * entry's Load passes its path to Resources.Load. So each value must match an asset under a
 * Resources folder, written without a file extension.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour but declares no instance members; the constants are read through the
/// type name and need no component in a scene.
/// </summary>
public class BMXBikeCharacterPrefabPaths : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Bike prefab paths. Constant names do not always match the asset name in the path
    /// (BMX_KATNISS_BIKE points at Bmx_Sam, BMX_ERICA_BIKE at Bmx_Sasha), so search by value when
    /// tracing an asset.
    /// </summary>
    public const string BMX_BOY_BIKE = "Bikes/Bmx_Boy";
    public const string BMX_GIRL_BIKE = "Bikes/Bmx_Girl";
    public const string BMX_CHEETAH_BIKE = "Bikes/Bmx_Cheetah";
    public const string BMX_DAREDEVIL_BIKE = "Bikes/Bmx_Daredevil";
    public const string BMX_ERIC_BIKE = "Bikes/Bmx_Eric";
    public const string BMX_NINJA = "Bikes/Bmx_Ninja";
    public const string BMX_HIPSTER_BIKE = "Bikes/Bmx_Hipster";
    public const string BMX_ROBOT_BIKE = "Bikes/Bmx_Robot";
    public const string BMX_KATNISS_BIKE = "Bikes/Bmx_Sam";
    public const string BMX_MONKEY_BIKE = "Bikes/Bmx_Monkey";
    public const string BMX_ERICA_BIKE = "Bikes/Bmx_Sasha";
    public const string BMX_COREY_BIKE = "Bikes/Bmx_Corey";
    public const string BMX_WRESTLER_BIKE = "Bikes/Bmx_Wrestler";
    public const string BMX_BABYMETAL_BIKE = "Bikes/Bmx_Babymetal";
    public const string BMX_FOOTBALLER_BIKE = "Bikes/Bmx_Footballer";
    public const string BMX_SANTA_BIKE = "Bikes/Bmx_Santa";
    public const string BMX_SKELETON_BIKE = "Bikes/Bmx_Skeleton";
    public const string BMX_COWBOY_BIKE = "Bikes/Bmx_Cowboy";

    /// <summary>
    /// Glider prefab paths, paired one-to-one by name with the bike paths above and with the same
    /// differences between constant name and asset name.
    /// </summary>
    public const string BMX_BOY_GLIDER = "Gliders/Handglider_Boy";
    public const string BMX_GIRL_GLIDER = "Gliders/Handglider_Girl";
    public const string BMX_CHEETAH_GLIDER = "Gliders/Handglider_Cheetah";
    public const string BMX_DAREDEVIL_GLIDER = "Gliders/Handglider_Daredevil";
    public const string BMX_ERIC_GLIDER = "Gliders/Handglider_Eric";
    public const string BMX_NINJA_GLIDER = "Gliders/Handglider_Ninja";
    public const string BMX_HIPSTER_GLIDER = "Gliders/Handglider_Hipster";
    public const string BMX_ROBOT_GLIDER = "Gliders/Handglider_Robot";
    public const string BMX_KATNISS_GLIDER = "Gliders/Handglider_Sam";
    public const string BMX_MONKEY_GLIDER = "Gliders/Handglider_Monkey";
    public const string BMX_ERICA_GLIDER = "Gliders/Handglider_Sasha";
    public const string BMX_COREY_GLIDER = "Gliders/Handglider_Corey";
    public const string BMX_WRESTLER_GLIDER = "Gliders/Handglider_Wrestler";
    public const string BMX_BABYMETAL_GLIDER = "Gliders/Handglider_Babymetal";
    public const string BMX_FOOTBALLER_GLIDER = "Gliders/Handglider_Footballer";
    public const string BMX_SANTA_GLIDER = "Gliders/Handglider_Santa";
    public const string BMX_SKELETON_GLIDER = "Gliders/Handglider_Skeleton";
    public const string BMX_COWBOY_GLIDER = "Gliders/Handglider_Cowboy";
    /// <summary>
    /// Character prefab paths. Because these are const, callers compile the string into their own
    /// code, so a changed value takes effect only after those callers are rebuilt.
    /// </summary>
    public const string BMX_BOY = "Characters/Bmx Boy";
    /// <summary>
    /// Second costume of the BMX_BOY character; the manager stores it at costume index 1 in the
    /// same array as BMX_BOY.
    /// </summary>
    public const string BMX_BOY_DINO = "Characters/MaxCostume1";
    public const string ERIC = "Characters/Bmx Boy Eric";
    public const string TRENDY_BOY = "Characters/Trendy_Boy";
    public const string BMX_GIRL_CHAR = "Characters/Girl";
    public const string BMX_GIRL_CHAR_UNICORN = "Characters/AmyUnicorn";
    public const string NINJA = "Characters/Ninja";
    public const string DAREDEVIL = "Characters/Daredevil";
    public const string CHEETAH = "Characters/Cheetah";
    public const string ROBOT = "Characters/Robot";
    public const string KATNISS = "Characters/Sam";
    public const string MONKEY = "Characters/Monkey";
    public const string ERICA = "Characters/Sasha";
    public const string COREY = "Characters/Corey";
    public const string WRESTLER = "Characters/Wrestler";
    public const string BABYMETAL = "Characters/BabyMetal";
    public const string FOOTBALLER = "Characters/Footballer";
    public const string SANTA = "Characters/Santa";
    public const string SKELETON = "Characters/Skeleton";
    /// <summary>
    /// Registered by the manager as its own character entry under
    /// BMXCharacterBikeIds.SKELETON_MENU, separate from SKELETON.
    /// </summary>
    public const string SKELETON_MENU = "Characters/SkeletonMenu";
    public const string MOTO = "Characters/Moto X3M";
    public const string COWBOY = "Characters/Cowboy";

    #endregion

    #region UnityMethods

    #endregion
}
