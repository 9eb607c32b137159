using UnityEngine;
using static Host.Build;

namespace Host {

    // The Ending scene: the credits rise until y_limit, then MainMenu loads.
    public static class EndingScene {

        public static void Build() {
            GameObject uiRoot = Obj("UIRoot", null);
            uiRoot.AddComponent<UIRoot>();
            GameObject credits = Label("Credits", uiRoot, "PNamNam").gameObject;
            credits.transform.localPosition = new Vector3(0f, -2f, 0f);
            credits.AddComponent<Ending>().y_limit = 2f;
        }
    }
}
