/*
 * Forwards pointer clicks on this UI object to one stored callback; Listen replaces any earlier
 * callback and Unlisten clears it, so later clicks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UiComponent
{
    public class SimpleClick : MonoBehaviour, IPointerClickHandler
    {
        private Action _action;

        public virtual void Listen(Action action)
        {
            _action = action;
        }

        public virtual void Unlisten()
        {
            _action = null;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _action?.Invoke();
        }
    }
}
