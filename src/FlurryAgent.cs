/*
 * Wraps a Java class through Unity's Android bridge, forwarding each method as a static call on
 * com.flurry.android.FlurryAgent. Instance creates one shared wrapper on first use. The Java class
 * handle is opened when that wrapper is built. Session start and end pass Unity's current
 * activity, which is fetched fresh on every call and released by the using blocks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
public class FlurryAgent : IDisposable
{
    private static FlurryAgent _instance;
    /// <summary>
    /// Created together with the wrapper, so the Java class is resolved as soon as Instance is
    /// first read.
    /// </summary>
    private AndroidJavaClass cls_FlurryAgent = new AndroidJavaClass("com.flurry.android.FlurryAgent");
 
    public static FlurryAgent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FlurryAgent();
            }
 
            return _instance;
        }
    }
 
    public void onStartSession(string apiKey)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                cls_FlurryAgent.CallStatic("onStartSession", new object[] { jo, apiKey });
            }
        }
    }
 
    public void onEndSession()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                cls_FlurryAgent.CallStatic("onEndSession", new object[] { jo });
            }
        }
    }
 
    public void logEvent(string eventId)
    {
        cls_FlurryAgent.CallStatic("logEvent", new object[] { eventId });
    }
 
    public void setContinueSessionMillis(long milliseconds)
    {
        cls_FlurryAgent.CallStatic("setContinueSessionMillis", new object[] { milliseconds });
    }
 
    public void onError(string errorId, string message, string errorClass)
    {
        cls_FlurryAgent.CallStatic("onError", new object[] { errorId, message, errorClass });
    }
 
    public void onPageView()
    {
        // Calls without parameters still send an object array; its elements become the Java
        // arguments in order.
        cls_FlurryAgent.CallStatic("onPageView", new object[] { });
    }
 
    public void setLogEnabled(bool enabled)
    {
        cls_FlurryAgent.CallStatic("setLogEnabled", new object[] { enabled });
    }
 
    public void setUserID(string userId)
    {
        cls_FlurryAgent.CallStatic("setUserID", new object[] { userId });
    }
 
    public void setAge(int age)
    {
        cls_FlurryAgent.CallStatic("setAge", new object[] { age });
    }
 
    public void setReportLocation(bool reportLocation)
    {
        cls_FlurryAgent.CallStatic("setReportLocation", new object[] { reportLocation });
    }
 
    /// <summary>
    /// Copies the parameters into a new java.util.HashMap through raw JNI put calls, then logs the
    /// event with that map. The put method ID is looked up once and reused, and one args array is
    /// refilled for each pair. Each key and value becomes a java.lang.String that is released after
    /// its put.
    /// </summary>
    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        using (AndroidJavaObject jo = new AndroidJavaObject("java.util.HashMap"))
        {
            IntPtr method_Put = AndroidJNIHelper.GetMethodID(jo.GetRawClass(),
                "put",
                "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
 
            object[] args = new object[2];
            foreach (KeyValuePair<string, string> kvp in parameters)
            {
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                {
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;
                        AndroidJNI.CallObjectMethod(jo.GetRawObject(),
                            method_Put, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }
            // The map is passed while still open, and the enclosing using releases it only after
            // this call returns.
            cls_FlurryAgent.CallStatic("logEvent", new object[] { eventId, jo });
        }
    }
 
    /// <summary>
    /// Releases the Java class handle held by this wrapper.
    /// </summary>
    public void Dispose()
    {
        cls_FlurryAgent.Dispose();
    }
}
