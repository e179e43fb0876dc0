// Stand-in for Unity's UI (Button, Text), events (UnityEvent, UnityAction), pointer event
// interfaces and SceneManager. Taps and drags come from Host.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        // Listeners added at run time belong to this button alone, so clones get their own.
        [NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        internal PointerEventData() { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load happens at the end of the frame: the old scene is destroyed, then the new one built.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => Host.pendingScene = Host.sceneNames.IndexOf(sceneName);
        public static Scene GetActiveScene()
            => new Scene { name = Host.sceneNames[Host.activeScene], buildIndex = Host.activeScene };
    }
}
