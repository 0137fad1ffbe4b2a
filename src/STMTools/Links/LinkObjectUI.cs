/*
 * Invisible UI rectangle that covers the characters of one text link and forwards pointer clicks,
 * enters and exits to the base link handlers. Initialize parents it under the text, starts its
 * bounds from the first character and sizes the RectTransform to fit. Each Encapsulate grows the
 * bounds to take in another character, re-fits the rectangle and records that character's link and
 * index.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace STMTools.Links
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Image))]
    public class LinkObjectUI : LinkObject, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        RectTransform tr;
        Image image;
        
        internal override void Initialize(CharInfo charInfo, LinkController controller, string name, Link link,
            UnityEvent onEnter, UnityEvent onExit)
        {
            t = transform;
            t.SetParent(controller.superTextMesh.t);
            go = gameObject;
            tr = GetComponent<RectTransform>();
            onClick = link.onClick;
            this.onEnter = onEnter;
            this.onExit = onExit;
            t.name = name;
            image = GetComponent<Image>();
            // A clear color draws nothing while the Image still acts as a raycast target, so
            // pointer events reach this object.
            image.color = Color.clear;
            bounds = new Bounds(charInfo.bounds.center, charInfo.bounds.size);
            this.controller = controller;
            SetBoundingBox();
            Encapsulate(charInfo);
        }

        void SetBoundingBox()
        {
            // The bounds are in the text's local space, so the rectangle is placed at their center
            // and sized to match.
            t.localPosition = bounds.min + bounds.size / 2;
            tr.sizeDelta = bounds.size;
        }

        internal override void Encapsulate(CharInfo charInfo)
        {
            bounds.Encapsulate(charInfo.bounds);
            SetBoundingBox();
            linkIndex = charInfo.linkIndex;
            lastCharacterIndex = charInfo.charIndex;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClick();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            OnEnter();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnExit();
        }
    }
}
