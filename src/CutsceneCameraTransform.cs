/*
 * Defines serializable camera poses, each a position, an Euler rotation in degrees and a field of
 * view, plus a set of static presets for the menu screens. The presets are plain static fields
 * holding instances with public fields, so each one is shared by every caller, and changing a
 * field on one changes it for all later users.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneCameraTransform
{
    public Vector3 CamPosition;
    /// <summary>
    /// Euler angles in degrees; 346.5 and -13.5 describe the same pitch.
    /// </summary>
    public Vector3 CamRotation;
    /// <summary>
    /// Default field of view when an initializer leaves CamFOV unset; every preset below sets it
    /// anyway.
    /// </summary>
    public float CamFOV = 34.71f;
    
    public static CutsceneCameraTransform AGR2_MAINMENU = new CutsceneCameraTransform {
        CamPosition = new Vector3(2.229f, 0.137f, -6.187f),
        CamRotation = new Vector3(346.5219f, 280.54f, 0.2349326f),
        CamFOV = 45f 
        };
    
    /// <summary>
    /// Same position and field of view as AGR2_MAINMENU, differing only in yaw: 277 instead of
    /// 280.54 degrees.
    /// </summary>
    public static CutsceneCameraTransform MAIN_MENU_FIRST_PLAY = new CutsceneCameraTransform
    {
        CamPosition = new Vector3(2.229f, 0.137f, -6.187f),
        CamRotation = new Vector3(346.5219f, 277f, 0.2349326f),
        CamFOV = 45f
    };
    
     public static CutsceneCameraTransform AGR2_STORE = new CutsceneCameraTransform {
         CamPosition = new Vector3(0.23f, 0.58f, -1.5f),
        CamRotation = new Vector3(17, 134, 0),
        CamFOV = 34.71f 
     };
     /// <summary>
     /// Position and rotation are left at zero, unlike the other presets.
     /// </summary>
     public static CutsceneCameraTransform AGR2_MORECOINS = new CutsceneCameraTransform {
         CamPosition = new Vector3(0, 0, 0),
        CamRotation = new Vector3(0, 0, 0),
        CamFOV = 34.71f 
     };
     public static CutsceneCameraTransform AGR2_OPTIONS = new CutsceneCameraTransform {
         CamPosition = new Vector3(0.1f, 0.71f, 0.33f),
        CamRotation = new Vector3(14, 180, 0),
        CamFOV = 34.71f 
     };
     public static CutsceneCameraTransform AGR2_COSTUMES = new CutsceneCameraTransform {
         CamPosition = new Vector3(0.2563308f, 0.4140425f, -1.957166f),
        CamRotation = new Vector3(15, 245, 0),
        CamFOV = 34.71f 
     };
     public static CutsceneCameraTransform AGR2_MISSIONS = new CutsceneCameraTransform {
         CamPosition = new Vector3((-0.25f), 0.416f, -1.48f),
        CamRotation = new Vector3(28, (-58), (-1.481f)),
        CamFOV = 34.71f 
     };
     public static CutsceneCameraTransform AGR2_ACHIEVEMENTS = new CutsceneCameraTransform {
         CamPosition = new Vector3((-0.72f), 0.55f, (-1.2f)),
        CamRotation = new Vector3(27, 243, (-1.2f)),
        CamFOV = 34.71f 
     };
}
