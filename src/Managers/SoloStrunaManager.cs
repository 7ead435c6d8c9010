/*
 * Lays out the touchable notes of one solo string and plays them. Initiliaze stores the open note
 * and the sample source and creates the NoteTap objects at once. Each note is wired to Play, which
 * vibrates when enabled and plays the sample for the note, then stops the previous stream.
 */
using System;
using Helpers;
using Zenject;
using UnityEngine;

namespace Managers
{
    public class SoloStrunaManager : MonoBehaviour
    {
        [SerializeField] private int _noteCount;
        [SerializeField] private bool _leftHand;
        public AudioSource AudioSource;
     
        public NoteTap NoteTap;
        private int _startNote;
        private int _streamId;

        public Func<int,AudioClip> _getSample;
        private DiContainer _diContainer;


        [Inject]
        private void Initialize(DiContainer diContainer)
        {
            _diContainer = diContainer;
        }
        private void Awake()
        {
            // Sets the frame rate for the whole application, not just this object; the AudioSource
            // kept is the first one found in the scene.
            Application.targetFrameRate = 60;
            AudioSource = FindObjectOfType<AudioSource>();
        }

        public void Initiliaze(int fretsCount,int startNote, Func<int, AudioClip> getSample)
        {
            _startNote = startNote;
            _getSample = getSample;
            CreateNotes();
        }

        private void CreateNotes()
        {
            if (_leftHand)
            {
                // The range is inclusive, giving _noteCount + 1 notes: with start 40 and count 12
                // it makes notes 40 to 52, thirteen taps. Left hand adds them rising and the other
                // hand falling, which reverses their child order.
                for (int i = _startNote; i <= _startNote+ _noteCount; i++)
                {
                    var note = Instantiate(NoteTap, transform);
                    note.Listen(Play, i);
                    // A note is injected only if a container was set before this call.
                    if (_diContainer != null)
                    {
                        _diContainer.Inject(note);
                    }
                }
            
            }
            else
            {
                for (int i = _noteCount+_startNote ; i >= _startNote; i--)
                {
                    var note = Instantiate(NoteTap,transform);
                    note.Listen(Play,i);
                    if (_diContainer != null)
                    {
                        _diContainer.Inject(note);
                    }
                }
            }
        }


        private void Play(int note)
        {
           
          
            if (SettingManager.Vibration)
            {
                if (Vibration.HasVibrator())
                {
                    Handheld.Vibrate();
                }
            }
            int path = Helpers.SamplePooling.paths[note - 20];
            int streamid =AndroidNativeAudio.play (path, 1, -1,1,0,1);
            if (_streamId != 0)
            {
                AndroidNativeAudio.stop(_streamId);
            }

            _streamId = streamid;            
        }
    }
}
