// Stand-in for Unity's UI, events and scene loading (UnityEngine.UI, .Events, .EventSystems,
// .SceneManagement), not Unity itself: components hold what the scripts set; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                UnityHost.Call(() => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's input dispatcher; here the host presses buttons itself.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene that the host registered under that name at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            UnityHost.pendingScene = sceneName;
        }
    }
}
