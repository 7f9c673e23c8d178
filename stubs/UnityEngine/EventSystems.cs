// Stand-in for Unity's UnityEngine.EventSystems: the current EventSystem with its selected object, pointer handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        /// <summary>
        /// Last enabled wins; Unity's is the first.
        /// </summary>
        public static EventSystem current => enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null;

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Unlike Unity, sends no select or deselect events.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => enabledSystems.Add(this);

        void OnDisable() => enabledSystems.Remove(this);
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
