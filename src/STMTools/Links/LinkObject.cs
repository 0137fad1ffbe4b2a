using UnityEngine;
using UnityEngine.Events;

namespace STMTools.Links
{
    /// <summary>
    /// The object over one link's characters that raises the link's events.
    /// </summary>
    public abstract class LinkObject : MonoBehaviour
    {
        public Transform t;
        public GameObject go;
        public UnityEvent onClick;
        public UnityEvent onEnter;
        public UnityEvent onExit;
        public Bounds bounds;
        public LinkController controller;
        public int linkIndex;
        public int lastCharacterIndex;

        internal abstract void Initialize(CharInfo charInfo, LinkController controller, string name, Link link,
            UnityEvent onEnter, UnityEvent onExit);

        internal abstract void Encapsulate(CharInfo charInfo);

        /// <summary>
        /// These only relay to the stored events; detecting the pointer over the link is left to
        /// the caller.
        /// </summary>
        public void OnClick()
        {
            onClick.Invoke();
        }

        public void OnEnter()
        {
            onEnter.Invoke();
        }

        public void OnExit()
        {
            onExit.Invoke();
        }
    }
}
