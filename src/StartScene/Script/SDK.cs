/*
 * Bridges to Android native code for ads and for quitting. On Start it survives scene loads,
 * registers itself and, on Android, fetches the current activity from the UnityPlayer class.
 * ShowAd remembers the GameObject to notify; ShowAdFinish then sends that object a ShowAdFinish
 * message. Failures in the ad calls are logged.
 */
using UnityEngine;

public class SDK : MonoBehaviour
{
    public static SDK sdk;
    static AndroidJavaClass unityClass;
    static AndroidJavaObject currActivity;
    static GameObject ADObj;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        sdk = this;
        Init();
    }
    /// <summary>
    /// The id argument is not used; only the remembered ADObj is told.
    /// </summary>
    public void ShowAdFinish(string id)
    {
        if (ADObj)
        {
            ADObj.SendMessage("ShowAdFinish");
        }
    }
    static void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }
    }

    /// <summary>
    /// obj may be null; completion is then not forwarded to any object.
    /// </summary>
    public static void ShowAd(int type, GameObject obj = null)
    {
        ADObj = obj;
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                // Calls the static ShowAd method on the activity's class, passing the ad type.
                currActivity.CallStatic("ShowAd", new object[] { type });
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }
        else
        {
            Debug.Log("ShowAd-----------" + type);
            // Off Android the ad counts as finished at once, so the caller's ShowAdFinish runs
            // inside this call; sdk must already have started.
            sdk.ShowAdFinish("1");
        }
    }
    public static void CloseAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                currActivity.CallStatic("CloseAd");
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
        }
        else
        {
            Debug.Log("CloseAd-----------");
        }
    }

    /// <summary>
    /// Returns true off Android. On Android it returns the native answer; if the native call
    /// throws, it quits the app directly and still returns true.
    /// </summary>
    public static bool QuiteGame()
    {
        bool isCloseGame = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                isCloseGame = currActivity.CallStatic<bool>("QuiteGame");
            }
            catch (System.Exception)
            {
                Application.Quit();
            }
        }
        return isCloseGame;
    }
}
