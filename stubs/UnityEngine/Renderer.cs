// Stand-in for UnityEngine's Renderer, Material, Shader and Texture: nothing is drawn; a renderer
// knows whether it is in the main camera's view, and a change of shader or texture is printed.
namespace UnityEngine {

    public class Renderer : Component {
        public bool enabled = true;
        Material mat;

        // The renderer's own material, made on first use and named after its object.
        public Material material {
            get {
                if (mat == null) mat = new Material(null) { name = gameObject.name };
                return mat;
            }
            set { mat = value; }
        }

        // In front of the main camera, between its clip planes and within its view.
        public bool isVisible {
            get {
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 v = cam.WorldToViewportPoint(transform.position);
                return v.z >= cam.nearClipPlane && v.z <= cam.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
            }
        }
    }

    public class Material : Object {
        Shader mShader;
        Texture texture;

        public Material(Shader shader) {
            mShader = shader;
        }

        public Shader shader {
            get { return mShader; }
            set {
                mShader = value;
                Engine.Print(name + " material.shader = " + (value == null ? "none" : value.name));
            }
        }

        public Texture mainTexture {
            get { return texture; }
            set {
                texture = value;
                Engine.Print(name + " material.mainTexture = " + (value == null ? "none" : value.name));
            }
        }
    }

    public class Shader : Object {
        public static Shader Find(string name) {
            return new Shader { name = name };
        }
    }

    public class Texture : Object {
    }
}
