/*
 * Forwards error and exception logs to a remote crash-reporting endpoint. The object survives
 * scene loads and subscribes to Unity's log callback at Start. It drops any message text already
 * sent and posts each new one as a form from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ErrorHandler : MonoBehaviour
{
    private List<string> logsAlreadySent = new List<string>();

    private string url = "https://crash.example/api/add";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Reachability is checked only here. If the device is offline at start, no handler is
        // attached for the rest of the session.
        if (Application.internetReachability != NetworkReachability.NotReachable)
            Application.logMessageReceived += HandleLog;
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            for (int i = 0; i < logsAlreadySent.Count; i++)
            {
                // Duplicates are matched on the message text alone, not the stack trace. The
                // length comparison is a cheap check before the full string compare.
                if (logString.Length == logsAlreadySent[i].Length && logString == logsAlreadySent[i])
                {
                    return;
                }
            }

            logsAlreadySent.Add(logString);
            StartCoroutine(SendToRemoteLogger(type.ToString(), "Log: " + logString + "\nStack Trace: " + stackTrace));
        }
    }

    private IEnumerator SendToRemoteLogger(string type, string logMessage)
    {
        WWWForm newForm = new WWWForm();

        newForm.AddField("token", "YOUR_CRASH_LOG_TOKEN");
        newForm.AddField("os", "Android");
        newForm.AddField("title", "BikeBlast " + type);
        newForm.AddField("version", Application.version);
        newForm.AddField("device", "Type: " + SystemInfo.deviceType + " Model: " + SystemInfo.deviceModel);

        // The dump field is capped at 9999 characters.
        if (logMessage.Length > 9999)
            logMessage = logMessage.Substring(0, 9999);
        newForm.AddField("dump", logMessage);

        UnityWebRequest request = UnityWebRequest.Post(url, newForm);
        yield return request.SendWebRequest();

        if (!string.IsNullOrEmpty(request.error))
        {
            // This log also passes through HandleLog, so it is sent once as a new error, and
            // repeats of the same text are dropped.
            Debug.LogError("Remote Logger Error: " + request.error);
        }
        else
        {
            Debug.Log("Remote Logger Successful - response: " + request.downloadHandler.text);
        }
        request.Dispose();

    }
}
