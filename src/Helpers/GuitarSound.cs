/*
 * Holds the audio clips of one sample set, keyed by note index. LoadSamples clears the cache and
 * refills it through ResourseLoader, and GetSample reads from it, so only notes loaded by the
 * latest LoadSamples call can be returned.
 */
using Data.Instruments;
using Data.SamplePack;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Helpers
{
    public class GuitarSound
    {
        #region SerializeField

        [Inject] private ResourseLoader _resourseLoader;

        #endregion

        #region Privat Field

        private Dictionary<IndexNote, AudioClip> _audioClips = new Dictionary<IndexNote, AudioClip>();

        #endregion
        public AudioClip GetSample(int index)
        {
            var indexNote = _audioClips.Keys.FirstOrDefault(x => x.Index == index);
            return _audioClips[indexNote];
        }

        public AudioClip GetSample(IndexNote indexNote) => _audioClips[indexNote];

        public void LoadSamples(SampleType sample, int indexFirstNote, int count)
        {
            Clear();
            // Loads count consecutive indexes; for example, indexFirstNote 5 and count 3 load 5, 6
            // and 7. A clip the loader cannot find is stored as null.
            for (int beginListIndex = indexFirstNote; beginListIndex < indexFirstNote + count; beginListIndex++)
            {
                IndexNote indexNote = new IndexNote(beginListIndex);
                AudioClip audioClip = _resourseLoader.GetResource(sample, indexNote);
                _audioClips.Add(indexNote, audioClip);
            }
        }
        private void Clear()
        {
            if (_audioClips != null)
                _audioClips.Clear();
        }
    }
}
