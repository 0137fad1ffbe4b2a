using UnityEngine;

namespace STMTools.Links
{
    /// <summary>
    /// One laid-out character: its box in the text's space and the link it belongs to.
    /// </summary>
    public class CharInfo
    {
        public Bounds bounds;
        /// <summary>
        /// -1 outside any link.
        /// </summary>
        public int linkIndex = -1;
        public int charIndex;
    }
}
