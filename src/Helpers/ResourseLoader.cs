/*
 * Resolves an instrument sample to an AudioClip. The instrument is found by SampleType and the
 * sample by note index, and the clip is loaded from Resources at folder/instrument/file. When no
 * sample matches, an error is logged and null is returned.
 */
using Data.Instruments;
using Data.SamplePack;
using UnityEngine;
using Zenject;

namespace Helpers
{
    public class ResourseLoader
    {
        #region SerilizeField
        [Inject] private SamplesFoulder _samplesFoulder;

        #endregion

        public AudioClip GetResource(SampleType name, IndexNote note)
        {
            int index = note.Index;
            var instrument = _samplesFoulder.Instruments.Find(i => i.Name == name);
            var sample = instrument.Samples.Find(s => s.Note.Index == index);

            if (sample == null)
            {
                Debug.LogErrorFormat("Не найден путь сэмпла с индексом: {0}\nCмотри SampleFolder и выбранный строй!", index);
                return null;
            }

            string samplePath = sample.Path;
            // Resources.Load takes paths without an extension, so everything from the first dot
            // onward is cut; for example, "12.wav" becomes "12".
            string sampleName = samplePath.Split('.')[0];
            string folder = _samplesFoulder.FolderPath;
            string instrumentName = instrument.Name.ToString();
            string path = string.Format("{0}/{1}/{2}", folder, instrumentName, sampleName);

            var audioClip = Resources.Load<AudioClip>(path);

            return audioClip;
        }

    }
}
