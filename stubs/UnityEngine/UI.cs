// Stand-in for Unity's UI, event and scene modules (UnityEngine.UI, .Events, .EventSystems,
// .SceneManagement): the members the game's scripts call. Nothing is drawn; Player.Look describes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Persistent calls are saved with the scene or prefab; listeners added at run time are not.</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>What the inspector wires: a public method of a scene object, kept by name.</summary>
        public void AddPersistentListener(UnityAction call) =>
            persistentCalls.Add(new PersistentCall { target = (Object) call.Target, method = call.Method.Name });

        public void Invoke()
        {
            foreach (var p in persistentCalls.ToList())
            {
                try
                {
                    p.target.GetType().GetMethod(p.method, Type.EmptyTypes).Invoke(p.target, null);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }

            foreach (var call in listeners.ToList()) call();
        }

        [Serializable]
        internal class PersistentCall
        {
            public Object target;
            public string method;
        }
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

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.pendingScene = sceneBuildIndex;
    }
}
