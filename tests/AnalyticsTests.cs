/*
 * Runs four FlurryAgent calls inside Session.Capture and searches the returned text for one
 * printed Java call per C# call. The session calls gain the current activity as their first
 * argument, and the event's dictionary appears as {level=3, world=1}, in the order the pairs were
 * added.
 */
using System.Collections.Generic;
using Xunit;

public class AnalyticsTests {
    // Each FlurryAgent call reaches the Java side, the HashMap's pairs included.
    [Fact]
    public void EachCallReachesTheJavaSide() {
        string printed = Session.Capture(() => {
            FlurryAgent.Instance.onStartSession("KEY");
            FlurryAgent.Instance.logEvent("Win", new Dictionary<string, string> { { "level", "3" }, { "world", "1" } });
            FlurryAgent.Instance.setAge(30);
            FlurryAgent.Instance.onEndSession();
        });
        // Assert.Contains checks each line anywhere in the output, so these four checks do not fix
        // the order in which the calls were printed.
        Assert.Contains("com.flurry.android.FlurryAgent.onStartSession(com.unity3d.player.UnityPlayer.currentActivity, KEY)", printed);
        Assert.Contains("com.flurry.android.FlurryAgent.logEvent(Win, {level=3, world=1})", printed);
        Assert.Contains("com.flurry.android.FlurryAgent.setAge(30)", printed);
        Assert.Contains("com.flurry.android.FlurryAgent.onEndSession(com.unity3d.player.UnityPlayer.currentActivity)", printed);
    }
}
