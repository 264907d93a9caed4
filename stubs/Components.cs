// Stand-in for the Unity engine, not Unity: components that would draw, play or animate only keep
// their state here, so that it can be read; UI buttons, pointer events, the 2D light and the
// virtual camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
        public bool flipX;
        public Sprite sprite;
    }

    public class SpriteMask : Renderer
    {
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public float pixelsPerUnit = 100;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        // Stand-in only: the state played last.
        public string playing;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => playing = stateName;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Playing never ends here: isPlaying stays true until Stop is called, while Unity turns it
        /// false once the clip has played to its end.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class CanvasGroup : Component
    {
        float value = 1;

        public float alpha
        {
            get => value;
            set => this.value = Math.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ToList().ForEach(call => call());
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float pointLightOuterRadius = 1;
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow;

        // Each frame the main camera takes the Follow target's x and y.
        internal static void MoveMainCamera()
        {
            Camera main = Camera.main;
            // The first enabled virtual camera with a Follow target wins, and the main camera
            // jumps straight to that target. Cinemachine instead chooses among virtual cameras by
            // priority.
            CinemachineVirtualCamera vcam = Host.Live<CinemachineVirtualCamera>().FirstOrDefault(v => v.enabled && v.Follow);
            if (main && vcam)
            {
                Vector3 target = vcam.Follow.position;
                main.transform.position = new Vector3(target.x, target.y, main.transform.position.z);
            }
        }
    }
}
