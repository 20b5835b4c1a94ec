/// <summary>
/// Holds two static strings used as failure message text.
/// </summary>
public class FacebookTextValues
{
    public static string Failed = "Failed";
    public static string FailedToPost = "Failed To Post";
}
