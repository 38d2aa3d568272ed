// Stand-in for Unity's rendering, sound and animation components, plain: they keep the state the game sets and reads.
using System;

namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point, Area }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }

        /// <summary>
        /// The property name is ignored and the texture always lands in mainTexture, unlike Unity,
        /// which sets whichever texture property is named.
        /// </summary>
        public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }

    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) sharedMaterials[0] = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                instanced = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
        public LightType type = LightType.Point;
    }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Live())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// The point is only offset from the camera position at a fixed 0.01 scale, with no
        /// projection, unlike Unity, which uses the camera's projection and depth.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position * 0.01f; }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            // Playing only flags the source and prints a console line, where Unity outputs the
            // clip's sound and prints nothing.
            Debug.Log("AudioSource " + name + ": play" + (loop ? " (loop)" : ""));
        }

        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        string state = "";

        public void Play(string stateName) { state = stateName; }

        /// <summary>
        /// The transition duration is ignored and the state switches at once, where Unity blends
        /// between the two states over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Empty here, so nothing is batched, unlike Unity, which combines the static meshes under
        /// the root.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
