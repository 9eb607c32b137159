using UnityEngine;
using static Host.Build;

namespace Host {

    // The Story scene: StorySound tells the story in three clips, then the fade ends it and
    // MainMenu loads; Skip loads MainMenu at once.
    public static class StoryScene {

        public static void Build() {
            GameObject uiRoot = Obj("UIRoot", null);
            uiRoot.AddComponent<UIRoot>();
            StorySound story = Obj("Story", uiRoot).AddComponent<StorySound>();
            story.sound_Story1 = Clip("Story1");
            story.sound_Story2 = Clip("Story2");
            story.sound_Story3 = Clip("Story3");
            GameObject skip = Button("Skip", uiRoot);
            skip.AddComponent<GoToScene>().sceneName = "MainMenu";
            story.fadeOut = Sprite("FadeOut", uiRoot, "Black").gameObject;
            story.fadeOut.SetActive(false);
            TweenAlpha fade = story.fadeOut.AddComponent<TweenAlpha>();
            fade.from = 0f;
            fade.eventReceiver = skip;
            fade.callWhenFinished = "GotoMainMenu";
        }
    }
}
