/*
 * Stand-in for Unity's rendering and sound, not rebuilt: renderers, materials, particle systems,
 * sprites, fonts and text meshes keep the state the code sets; AudioSource.Play prints
 * "[audio] <clip name>" unless the listener is paused; a screenshot is a blank placeholder file.
 */
using System;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Font : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        private Material _material;
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool enableEmission = true;
        [NonSerialized] public bool isPlaying;
        [NonSerialized] public int particleCount;
        internal float rate = 10f;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public float rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        /// <summary>
        /// Emit only adds to the count, and nothing here ever lowers particleCount. In Unity the
        /// count falls again as particles expire.
        /// </summary>
        public void Emit(int count) { particleCount += count; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        [NonSerialized] public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            if (!AudioListener.pause) Engine.Print("[audio] " + (clip == null ? "(none)" : clip.name));
        }

        public void Stop() { isPlaying = false; }

        public void Pause() { isPlaying = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            // A blank 1x1 picture stands for the screen.
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
            Engine.Print("[screenshot] " + filename);
        }
    }
}
