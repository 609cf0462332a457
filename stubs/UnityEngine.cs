// Stand-in for the Unity engine, which cannot run here: only the members that src/ calls, and
// the Material setters that give a material asset its values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class DisallowMultipleComponent : Attribute { }

    public class MonoBehaviour { }

    public class Texture { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        /// <summary>
        /// This stub compares every field exactly, whereas Unity's Color == accepts a tiny
        /// difference.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);
    }

    public class MaterialPropertyBlock
    {
        private Dictionary<string, Color> _colors = new();
        private Dictionary<string, Texture> _textures = new();

        public void SetColor(string name, Color value) => _colors[name] = value;
        public void SetTexture(string name, Texture value) => _textures[name] = value;
        public Color GetColor(string name) => _colors.GetValueOrDefault(name);
        public Texture GetTexture(string name) => _textures.GetValueOrDefault(name);

        internal void CopyFrom(MaterialPropertyBlock source)
        {
            _colors = new(source._colors);
            _textures = new(source._textures);
        }
    }

    /// <summary>
    /// Material shares the property block's storage in this stub, whereas in Unity Material and
    /// MaterialPropertyBlock are unrelated classes.
    /// </summary>
    public class Material : MaterialPropertyBlock { }

    public class MeshRenderer
    {
        private readonly MaterialPropertyBlock _propertyBlock = new();

        public Material sharedMaterial { get; set; }

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyFrom(_propertyBlock);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => _propertyBlock.CopyFrom(properties);
    }
}
