// Stands in for Unity's asset and render types (TextAsset, Material, Renderer, Texture, Sprite, GUISkin): data only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Material : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetInt(string name, int value) => values[name] = value;
        public int GetInt(string name) => values.TryGetValue(name, out float v) ? (int)v : 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class GUISkin : ScriptableObject { }
}
