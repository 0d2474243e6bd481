// Stand-in for the Unity engine: UI components, TextMesh Pro and the event system keep their state.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public bool isFocused { get; private set; }

        /// <summary>
        /// Focus is set at once here, while TextMesh Pro focuses the field on its next update.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        // As in the engine, a listener whose object is destroyed is not called.
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                if (!(call.Target is Object target) || target != null)
                    call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray())
            {
                if (!(call.Target is Object target) || target != null)
                    call(arg0);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    using System.Linq;

    public struct Scene
    {
        public string name;
    }

    // The host names the build scenes in order with AddScene, each with the builder that makes
    // its objects, if any.
    public static class SceneManager
    {
        internal static readonly List<(string name, Action builder)> scenes = new List<(string, Action)>();
        private static string activeScene = "";

        public static int sceneCountInBuildSettings => scenes.Count;
        public static Scene GetActiveScene() => new Scene { name = activeScene };
        public static void AddScene(string name, Action builder) => scenes.Add((name, builder));
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);

        internal static void Open(string name)
        {
            activeScene = name;
            // A name that was never added still becomes the active scene with nothing built, while
            // Unity refuses to load a scene that is not in the build.
            scenes.FirstOrDefault(s => s.name == name).builder?.Invoke();
        }

        internal static void Reset()
        {
            scenes.Clear();
            activeScene = "";
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => "Assets/Scenes/" + SceneManager.scenes[buildIndex].name + ".unity";
    }
}
