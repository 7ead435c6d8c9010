/*
 * Asset listing tunings, looked up by TuneType.
 */
using System.Collections.Generic;
using Data.Instruments;
using Zenject;
using UnityEngine;

namespace Data.Tunes
{
    [CreateAssetMenu(fileName = "Tuner", menuName = "Resource/Tuner")]
    public class TuneSO : ScriptableObject
    {
        [Inject]private InstrumentPack _instrumentPack;
        public List<Tune> Tunes;

        public Tune GetTune(TuneType tuneType)
        {
			// Find returns the first match, so a duplicate TuneType entry is shadowed by the
			// earlier one. A miss logs an error and still returns null, which callers then
			// receive.
			var tune = this.Tunes.Find(x => x.Name == tuneType);
			
			if (tune == null)
			{
				Debug.LogError("Не нашел настройку " +tuneType);
			}

			return tune;
		}
    }
}
