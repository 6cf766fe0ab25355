// Stand-in for Unity's engine (UnityEngine): the built-in components the scripts use. No physics engine, renderer
// or audio: they keep the state the scripts set, and the host raises triggers and collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The active colliders within radius of the swept segment, judged by their positions; those the
        /// sphere already overlaps at the origin are not reported.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                var p = c.transform.position;
                if (!c.enabled || (p - origin).magnitude <= radius) continue;
                float along = Mathf.Clamp(Vector3.Dot(p - origin, dir), 0, maxDistance);
                if ((origin + dir * along - p).magnitude <= radius) hits.Add(new RaycastHit { collider = c });
            }
            return hits.ToArray();
        }
    }

    /// <summary>Moves by its velocity each fixed step unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.Objects(false).Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material : Object { }
    public static class RenderSettings { public static Material skybox; }

    /// <summary>Plays nothing: keeps the clip, whether it plays, mute and the last one-shot.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, playOnAwake = true;
        public AudioClip lastOneShot;
        bool playing;
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = clip != null; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { playing = false; }
    }

    public class AudioListener : Behaviour { public static float volume = 1; }

    public class Animation : Behaviour
    {
        public string playing;
        /// <summary>
        /// In this stub, Play always returns true, and the named clip counts as playing until
        /// another is played. In Unity, Play returns false for a clip the component lacks, and
        /// IsPlaying turns false when the clip ends.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// In this stub, isPlaying is a plain field that stays true until code sets it. In Unity it
        /// is read-only and turns false once the system has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component { public float alpha = 1; }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class RawImage : Graphic { }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public abstract class UnityEventBase { }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}
