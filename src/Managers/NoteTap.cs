/*
 * Acts as one touchable note: a pointer entering it plays the note and shows its name, and leaving
 * it hides the name. A border note plays its own sample directly, while any other note hands its
 * number to the callback given in Listen.
 */
using System;
using Helpers;
using UnityEngine;
using Data.Accords;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Managers
{
    public class NoteTap : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
    {
        private int _streamId;
        
        [SerializeField] private AccordsPack _accordsPack;
        [SerializeField] private int _index;
        [SerializeField] private Text _nameNote;
        [SerializeField] private Animator _animator;
        [SerializeField] private bool _border;
        [SerializeField] private AudioSource _source;
        [Inject] private readonly GuitarSound _guitarSound;
        [SerializeField] private SoloStrunaManager _soloStrunaManager;
        
        private Action<int> _play;
        
        
        /// <summary>
        /// Listen is called right after Instantiate and Start comes later, so the label shows the
        /// note set there.
        /// </summary>
        private void Start()
        {
            string nameNote = _accordsPack.GetNameNote(_index);
            _nameNote.text = nameNote;

        }

        public void Listen(Action<int> play, int note)
        {
            _play = play;
            _index = note;
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _animator.SetTrigger("Tap");
            if (_border)
            {
                if (SettingManager.Vibration)
                {
                    Handheld.Vibrate();
                }
                // The sample table is offset by 20: note 20 reads paths[0] and note 45 reads
                // paths[25].
                int path = Helpers.SamplePooling.paths[_index - 20];
                
                int streamid =AndroidNativeAudio.play (path, 1, -1,1,0,1);
                // Only the latest stream id is kept, with 0 meaning none yet, so starting a note
                // stops the one this object started before.
                if (_streamId != 0)
                {
                    AndroidNativeAudio.stop(_streamId);
                }

                _streamId = streamid;            
                
            }
            else
            {
                _play.Invoke(_index);
            }


            if (SettingManager.NameNote)
            {
                _nameNote.color = Color.white;
            }
            else
            {
                _nameNote.color = Color.clear;
            }

        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _animator.StopPlayback();
            _nameNote.color = Color.clear;
        }
    }
}
