// Stand-in for the Unity components that the scripts drive: Animator, AudioSource, Rigidbody and
// the UI's Image and Button. Each prints what a player would see or hear change.
namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>
        /// Unity's Animator has no state property; this stub adds one that holds the last state
        /// name given to Play, so that a repeated Play prints nothing.
        /// </summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            if (state != stateName) Engine.Say($"animation {gameObject.name}: {stateName}");
            state = stateName;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => Set(true);
        public void Stop() => Set(false);

        void Set(bool playing)
        {
            if (isPlaying != playing) Engine.Say($"sound {gameObject.name}: " + (playing ? "playing" : "stopped"));
            isPlaying = playing;
        }
    }

    public class Rigidbody : Component
    {
        bool kinematic;

        /// <summary>False hands the body to physics (released), true holds it.</summary>
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                if (kinematic != value) Engine.Say((value ? "held " : "released ") + gameObject.name);
                kinematic = value;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Component
    {
        bool enabled = true;
        public readonly ButtonClickedEvent onClick = new();

        public bool interactable
        {
            get => enabled;
            set
            {
                if (enabled != value) Engine.Say((value ? "enabled " : "disabled ") + gameObject.name);
                enabled = value;
            }
        }

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
