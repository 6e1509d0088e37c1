// Stands in for Unity's asset and render types (TextAsset, Material, Renderer, Texture, Sprite, GUISkin): data only, nothing is drawn.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    public class Material : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public Color color = Color.white;

        public void SetInt(string name, int value) => values[name] = value;
        public int GetInt(string name) => values.TryGetValue(name, out float v) ? (int)v : 0;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            get => materials.Length > 0 ? materials[0] : null;
            set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
        }

        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshRenderer : Renderer { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class GUISkin : ScriptableObject { }
}
