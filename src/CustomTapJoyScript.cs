/*
 * On Android, attaches the current thread to the Java VM and then asks the Tapjoy plugin to
 * connect, passing a flag dictionary that turns on logging. On other platforms Start does nothing.
 * The result of the connect call arrives through two plugin events. They are subscribed while the
 * component is enabled and removed when it is disabled, and their handlers only write a log line.
 */
using UnityEngine;

public class CustomTapJoyScript : MonoBehaviour
{

    static string ENABLE_LOGGING_ANDROID = "enable_logging";

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android) AndroidJNI.AttachCurrentThread();
        System.Collections.Generic.Dictionary<string, object> flags = new System.Collections.Generic.Dictionary<string, object>();

        if (Application.platform == RuntimePlatform.Android)
        {
            flags.Add(ENABLE_LOGGING_ANDROID, true);
            
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", flags);
        }

    }

    void OnEnable()
    {
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
    }

    void OnDisable()
    {
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
    }

    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
    }

    public void HandleTapjoyConnectFailed()
    {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }


}
