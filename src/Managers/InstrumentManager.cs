/*
 * Builds the instrument's playable strings at startup and drives chord fingerings on them. Start
 * reads instrument 0 from the injected pack and loads its samples. Then, for each note of its
 * tune, it creates one chord string and one solo string under this transform, giving each the
 * string's sprite, its open note, the fret count and GetSample as the sample source. The chord
 * strings are kept in _strunList, which OpenAccord and SetFingering walk by index, so Start must
 * have run before either is called.
 */
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using  Data.Accords;
using Data.Instruments;
using Data.Tunes;
using Helpers;

namespace Managers
{
    public class InstrumentManager : MonoBehaviour
    {
        private const int START_ID = 0;
        
        [SerializeField] private AccordStrunaManager _accordstrunaManager;
        [SerializeField] private SoloStrunaManager _soloStrunaManager;
        [SerializeField] private List<Sprite> _sprites = new List<Sprite>();
        [Inject] private readonly AccordsPack _accordsPack;
        [Inject] private readonly InstrumentPack _instruments;
        [Inject] private readonly GuitarSound _guitarSound;
        private DiContainer _diContainer;
        /// <summary>
        /// Filled only when the chord prefab is set; index i holds the string whose open note is
        /// tune.Notes[i].
        /// </summary>
        public AccordStrunaManager[] _strunList;

        private Instrument _instrument;

        [Inject]
        private void Initialize(DiContainer diContainer)
        {
            _diContainer = diContainer;
        }

        private void Start()
        {
            _instrument = _instruments.GetInstrument(START_ID);
              int start = _instruments.GetFirstNote(START_ID);
            int count = _instruments.GetNoteCount(START_ID);
            _guitarSound.LoadSamples(_instrument.Name,start,count);
            Tune tune = _instruments.GetTune(START_ID);
            int tuneLength = tune.Notes.Length;
            int fretsCount = _instrument.FretsCount;
            _strunList = new AccordStrunaManager[tuneLength];
            
            // Counts down, so the last string is instantiated first and becomes the first child of
            // this transform; _sprites must hold at least tuneLength entries.
            for (int i = tuneLength-1; i >= 0; i--)
            {
                if (_accordstrunaManager != null)
                {
                    var strunAccord = Instantiate(_accordstrunaManager, Vector3.zero, Quaternion.identity, transform);
                    Image image =  strunAccord.GetComponent<Image>();
                    image.sprite = _sprites[i];
                    int startNote = tune.Notes[i];
                    strunAccord.Initiliaze(fretsCount,startNote,GetSample);
                    _strunList[i] = strunAccord;
                    // Objects made with Instantiate at runtime get no injection by themselves, so
                    // the container stored in Initialize is applied by hand.
                    if (_diContainer != null)
                    {
                        _diContainer.Inject(strunAccord);
                    }
                }

                if (_soloStrunaManager != null)
                {
                    var strunSolo =   Instantiate(_soloStrunaManager,Vector3.zero,Quaternion.identity,transform);
                    Image image =  strunSolo.GetComponent<Image>();
                    image.sprite = _sprites[i];
                    int startNote = tune.Notes[i];
                    strunSolo.Initiliaze(fretsCount,startNote,GetSample);
                    if (_diContainer != null)
                    {
                        _diContainer.Inject(strunSolo);
                    }

       
                }
            
     
            }
        
        
        
        }

        public void OpenAccord()
        {
            int length = _strunList.Length;
            for (int i = 0; i < length; i++)
            {
                _strunList[i].ClampFret = 0;
            }
        }

        public void SetFingering(string nameAccord)
        {
            // The name must match an entry in the pack. Fingering entry i sets the fret of
            // _strunList[i], so the list needs at least as many strings as the fingering has
            // entries.
            AccordData accord = _accordsPack.Accordses.Find(x => x.Name == nameAccord);
            List<sbyte> fingering = accord.Fingering.Strings;
            for (int i = 0; i < fingering.Count; i++)
            {
                sbyte fretIndex = fingering[i];
                _strunList[i].SetFret(fretIndex);
            }
            
            
        }

        private AudioClip GetSample(int index)
        {
            return _guitarSound.GetSample(index);
        }
    }
}
