using UnityEngine;

namespace Host {

    // Stands in for NGUI's UIButtonActivate wiring: a tap on the button shows (or hides) its target.
    public class ButtonActivate : MonoBehaviour {
        public GameObject target;
        public bool state = true;

        void OnClick() {
            target.SetActive(state);
        }
    }

    // Blank objects for the scenes: what a Unity scene file would hold, without art.
    public static class Build {

        public static GameObject Obj(string name, GameObject parent) {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, bool active) {
            GameObject go = Obj(name, parent);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, GameObject parent) where T : Component {
            return Obj(name, parent).AddComponent<T>();
        }

        public static UILabel Label(string name, GameObject parent, string text) {
            UILabel label = Add<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        public static UISprite Sprite(string name, GameObject parent, string spriteName) {
            UISprite sprite = Add<UISprite>(name, parent);
            sprite.spriteName = spriteName;
            return sprite;
        }

        // A tappable NGUI button: a collider that takes the click.
        public static GameObject Button(string name, GameObject parent) {
            GameObject go = Obj(name, parent);
            go.AddComponent<BoxCollider>();
            return go;
        }

        public static AudioClip Clip(string name) {
            return new AudioClip(name);
        }

        // A button that shows one object and hides another, as NGUI's button activation does.
        public static void Switch(GameObject button, GameObject on, GameObject off) {
            if (on != null) button.AddComponent<ButtonActivate>().target = on;
            if (off == null) return;
            ButtonActivate activate = button.AddComponent<ButtonActivate>();
            activate.target = off;
            activate.state = false;
        }

        public static GameObject Prefab(GameObject go) {
            return Engine.Prefab(go);
        }
    }
}
