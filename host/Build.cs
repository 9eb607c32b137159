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

    // Stands in for NGUI's button message wiring (the button's OnClick event naming a method): a
    // tap on the button calls that method on the target's scripts.
    public class ButtonMessage : MonoBehaviour {
        public GameObject target;
        public string functionName;

        void OnClick() {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Engine.Call(script, functionName, null);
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

        // Wires a button's tap to a method of the target's scripts.
        public static GameObject Message(GameObject button, GameObject target, string method) {
            ButtonMessage message = button.AddComponent<ButtonMessage>();
            message.target = target;
            message.functionName = method;
            return button;
        }

        // A buy-coins screen's buttons: coins to gems, gem bundles, the confirms' Yes and No and the
        // refusal's OK, each calling the screen's transfer script.
        public static void TransferButtons(GameObject screen, GameObject transferOK, GameObject transferGemsOK, GameObject noTransfer) {
            foreach (string name in new string[] { "Transfer100", "Transfer200", "Transfer300", "Buy100", "Buy500", "Buy1000", "Buy2500" }) {
                Message(Button(name, screen), screen, name);
            }
            Message(Button("Yes", transferOK), screen, "Yes");
            Message(Button("No", transferOK), screen, "No");
            Message(Button("Yes", transferGemsOK), screen, "GemsYes");
            Message(Button("No", transferGemsOK), screen, "GemsNo");
            Message(Button("OK", noTransfer), screen, "OkNoTransfer");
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
