/*
 * Pairs a label with an event raised when the link is clicked.
 */
using UnityEngine;
using UnityEngine.Events;

namespace STMTools.Links
{
    [System.Serializable]
    public class Link
    {
        public string label = string.Empty;
        public UnityEvent onClick;
    }
}
