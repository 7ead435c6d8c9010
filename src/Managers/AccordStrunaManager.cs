/*
 * Plays a single fretted note per tap. Initiliaze stores the start note and spawns one AccordTap
 * wired to Play. SetFret chooses the fret, and Play maps it to a sample path and starts it through
 * AndroidNativeAudio.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Managers
{
    using Data.Accords;

    public class AccordStrunaManager : MonoBehaviour
    {
        [Inject] private StartAccords _startAccords;

        [SerializeField] private AudioSource _audioSource;
        [SerializeField] private Animator _animator;

        public sbyte
            ClampFret;

        public AccordTap AccordTap;

        private int _startNote;

        private int _streamId;
        private Func<int, AudioClip> _getSample;

        public void Initiliaze(int fretsCount, int startNote, Func<int, AudioClip> getSample)
        {
            _startNote = startNote;
            _getSample = getSample;

            AccordMode();
        }

        public void SetFret(sbyte tapfret)
        {
            ClampFret = tapfret;
        }

        private void AccordMode()
        {
            var note = Instantiate(AccordTap, transform);
            note.Listen(Play, 0);
        }

        public void Play(int note)
        {
            // A negative fret makes a tap do nothing.
            if (ClampFret < 0)
                return;
            _animator.SetTrigger("Pinch");

            if (SettingManager.Vibration)
                if (Helpers.Vibration.HasVibrator())
                    Handheld.Vibrate();

            // For example, ClampFret 3 and _startNote 40 give index 23 into SamplePooling.paths.
            var midi = ClampFret + _startNote - 20;
            var path = Helpers.SamplePooling.paths[midi];

            var id = AndroidNativeAudio.play(path, 1f, -1, 1, 0, 1f);

            // The new stream starts before the previous one is stopped; zero means no stream has
            // played yet.
            if (_streamId != 0)
                AndroidNativeAudio.stop(_streamId);

            _streamId = id;
        }
    }
}
