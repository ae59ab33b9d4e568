// Stand-in for the engine's rendering, particles, animation, text, audio, camera, assets and editor attributes: plain value holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Shader : Object
    {
        private static readonly HashSet<string> Keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword) => Keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => Keywords.Remove(keyword);
    }

    public class Texture : Object
    {
    }

    /// <summary>A movie that plays for as long as it is told to: no frames are decoded.</summary>
    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class Renderer : Behaviour
    {
        private Material _material;

        public Material material
        {
            get => _material ??= new Material();
            set => _material = value;
        }

        public int sortingOrder { get; set; }

        /// <summary>A text mesh on the object is measured by its text; anything else is one unit scaled by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                TextMesh text = GetComponent<TextMesh>();
                Vector3 scale = transform.lossyScale;
                Vector3 size = text == null ? scale : Vector3.Scale(text.Size, scale);
                return new Bounds(transform.position, size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 13;
        public float characterSize { get; set; } = 1f;

        /// <summary>Half a font size a character wide and a font size a line high, scaled down by ten as the engine's text meshes are.</summary>
        internal Vector3 Size
        {
            get
            {
                string[] lines = (text ?? string.Empty).Split('\n');
                float unit = fontSize * characterSize / 10f;
                return new Vector3(lines.Max(l => l.Length) * unit * 0.5f, lines.Length * unit, 0f);
            }
        }
    }

    public class Camera : Behaviour
    {
        public int pixelWidth { get; set; } = 1920;
        public int pixelHeight { get; set; } = 1080;

        /// <summary>The screen point is the offset from the camera, with the camera at the centre of the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x + pixelWidth / 2f, offset.y + pixelHeight / 2f, offset.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>The clips played over whatever the source plays, in order.</summary>
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => playedOneShots.Add(clip);
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>What was drawn since the list was last cleared: the shape's name with its colour.</summary>
        public static readonly List<string> Drawn = new List<string>();

        public static void DrawCube(Vector3 center, Vector3 size) => Drawn.Add($"cube {center} {size} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => Drawn.Add($"sphere {center} {radius} {color}");
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }

    public struct UICharInfo
    {
        public float charWidth;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
    }

    public class TextGenerator
    {
        private UILineInfo[] _lines = new UILineInfo[0];
        private UICharInfo[] _characters = new UICharInfo[0];

        /// <summary>
        /// Lays the text out with each character half the font size wide: a line at each '\n', and a new
        /// line at the start of a word that would run past the width.
        /// </summary>
        internal void Populate(string text, int fontSize, float width)
        {
            text ??= string.Empty;
            float charWidth = fontSize * 0.5f;
            var lines = new List<UILineInfo> { new UILineInfo { startCharIdx = 0, height = fontSize } };
            int lineStart = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    lineStart = i + 1;
                    lines.Add(new UILineInfo { startCharIdx = lineStart, height = fontSize });
                }
                else if (width > 0f && i > lineStart && text[i] != ' ' && text[i - 1] == ' ')
                {
                    int end = text.IndexOfAny(new[] { ' ', '\n' }, i);
                    if (((end < 0 ? text.Length : end) - lineStart) * charWidth > width)
                    {
                        lineStart = i;
                        lines.Add(new UILineInfo { startCharIdx = lineStart, height = fontSize });
                    }
                }
            }
            _lines = lines.ToArray();
            _characters = text.Select(c => new UICharInfo { charWidth = c == '\n' ? 0f : fontSize * 0.5f }).ToArray();
        }

        public UILineInfo[] GetLinesArray() => _lines;
        public UICharInfo[] GetCharactersArray() => _characters;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute(float height) => this.height = height;
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
