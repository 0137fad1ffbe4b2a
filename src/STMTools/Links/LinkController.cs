using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace STMTools.Links
{
    /// <summary>
    /// Puts a hit area over each link of the text, raising that link's onClick and the shared onEnter
    /// and onExit.
    /// </summary>
    public class LinkController : MonoBehaviour
    {
        public SuperTextMesh superTextMesh;
        public List<Link> links = new List<Link>();
        public UnityEvent onEnter = new UnityEvent();
        public UnityEvent onExit = new UnityEvent();

        /// <summary>
        /// One LinkObjectUI per link index, named after its label, grown over the link's characters.
        /// </summary>
        private void OnEnable()
        {
            var linkObjects = new Dictionary<int, LinkObject>();
            foreach (var charInfo in superTextMesh.characters)
            {
                if (charInfo.linkIndex < 0)
                {
                    continue;
                }
                if (linkObjects.TryGetValue(charInfo.linkIndex, out var linkObject))
                {
                    linkObject.Encapsulate(charInfo);
                }
                else
                {
                    var link = links[charInfo.linkIndex];
                    linkObject = new GameObject(link.label).AddComponent<LinkObjectUI>();
                    linkObject.Initialize(charInfo, this, link.label, link, onEnter, onExit);
                    linkObjects.Add(charInfo.linkIndex, linkObject);
                }
            }
        }
    }
}
