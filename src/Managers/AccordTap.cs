/*
 * Forwards pointer-enter events to the callback set by Listen, passing the stored note number;
 * Listen must be called before any pointer event.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Managers
{
    public class AccordTap : MonoBehaviour, IPointerEnterHandler
    {
        private Action<int> _play;
        public int Note;

        public void Listen(Action<int> play, int note)
        {
            _play = play;
            Note = note;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _play(Note);
        }
    }
}
