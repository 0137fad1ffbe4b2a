// Stand-in for the Unity engine's camera, renderers, sprites and animator (UnityEngine): plain placeholders that keep their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Orthographic, size 5, centred on its transform, over an 800 x 600 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        const float width = 800;
        const float height = 600;
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(centre.x + (position.x / width - 0.5f) * 2 * orthographicSize * width / height,
                centre.y + (position.y / height - 0.5f) * 2 * orthographicSize);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(((position.x - centre.x) / (2 * orthographicSize * width / height) + 0.5f) * width,
                ((position.y - centre.y) / (2 * orthographicSize) + 0.5f) * height);
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>
    /// Blank: a name and no picture.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AnimationCurve
    {
    }

    /// <summary>
    /// Keeps its bool parameters. A clip's animation event stands in as the message that a bool sends
    /// to the GameObject when it turns true.
    /// </summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public bool GetBool(string name) => parameters.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was && events.TryGetValue(name, out var message))
            {
                gameObject.SendMessage(message);
            }
        }

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, bool>(parameters);
            return copy;
        }
    }
}
