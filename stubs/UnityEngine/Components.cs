// Stand-in for the game engine (see README.md): animator, renderer, material and text, which keep
// what is set on them, written here from what the scripts in src/ call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A trigger enters the state of that name. The host declares, as the game's animator
    /// controller would, each clip's length, the float that sets its speed, and the messages it sends
    /// to the object's scripts and when; a clip that ends returns to the entry state, run.</summary>
    public class Animator : Component
    {
        internal sealed class Clip
        {
            internal float length;
            internal string speed;
            internal (float at, string message)[] events;
        }

        internal readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        const string Entry = "run";
        internal string state = Entry;
        float clipTime;

        public void SetTrigger(string name)
        {
            state = name;
            clipTime = 0;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal void Advance(float dt)
        {
            if (!clips.TryGetValue(state, out Clip clip)) return;
            string playing = state;
            float from = clipTime;
            clipTime += dt * (clip.speed != null && floats.TryGetValue(clip.speed, out float speed) ? speed : 1f);
            foreach (var (at, message) in clip.events)
                if (from < at && at <= clipTime && state == playing) Engine.SendAll(gameObject, message);
            if (clipTime >= clip.length && state == playing) SetTrigger(Entry);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Shader : Object { }

    /// <summary>Missing art: a blank placeholder.</summary>
    public class Texture : Object { }

    public class Material : Object
    {
        internal readonly Shader shader;
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) => this.shader = shader;

        public Texture mainTexture
        {
            get => values.TryGetValue("_MainTex", out object t) ? (Texture)t : null;
            set => values["_MainTex"] = value;
        }

        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetTextureScale(string name, Vector2 value) => values[name + "_ST"] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
