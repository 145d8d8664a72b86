// Stand-in for Unity's UI and events (namespaces UnityEngine.UI, UnityEngine.Events and
// UnityEngine.EventSystems): only what the project's scripts and the host (example/) call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>
        /// Takes off every listener equal to call.
        /// </summary>
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(l => l == call);

        public void Invoke() => listeners.ToList().ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        /// <summary>
        /// Takes off every listener equal to call.
        /// </summary>
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(l => l == call);

        public void Invoke(T0 arg0) => listeners.ToList().ForEach(l => l(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class RawImage : Component
    {
        public Texture2D texture;

        public RectTransform rectTransform => (RectTransform) transform;
    }

    public class Dropdown : Component
    {
        private int current;

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>
        /// Setting another value raises onValueChanged, as a pick in the open list does.
        /// </summary>
        public int value
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public class OptionData
        {
            public string text;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The objects of the scene shown; the host empties it when it changes scenes.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The scene asked for last, which the host loads after the current action.
        /// </summary>
        public static string sceneToLoad;

        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}
