/*
 * Asset listing instruments by position, with lookups that resolve an instrument's tuning through
 * TuneSO. From that tuning it derives the instrument's first note and its note count.
 * GetInstrument logs an error and returns null for an id that is too large.
 */
using System.Collections.Generic;
using Data.Tunes;
using UnityEngine;

namespace Data.Instruments
{
	[CreateAssetMenu(fileName = "Instruments", menuName = "Resource/Instruments")]
	public class InstrumentPack : ScriptableObject

	{
		public TuneSO _tuneSo;

		[SerializeField] private List<Instrument> _instruments;

		public Tune GetTune(int id)
		{
			var instrument = GetInstrument(id);
			var tune = _tuneSo.GetTune(instrument.Tune);
			
			return tune;
		}

		public Instrument GetInstrument(int id)
		{
			// Count - 1 < id rejects any id equal to or above Count.
			if (_instruments == null || _instruments.Count - 1 < id)
			{
				Debug.LogErrorFormat("{0}[{1}] can't find instrument with id ='{2}'", Constant.LOG_KEY, GetType(), id);
				return null;
			}
			var instrument = _instruments[id];
			return instrument;
		}

		public int GetFirstNote(int id)
		{
			var instrument = GetInstrument(id);
			var tune = _tuneSo.GetTune(instrument.Tune);
			// The last entry of Notes is taken as the first note.
			var note = tune.Notes[tune.Notes.Length - 1];
			
			return note;
		}

		public int GetNoteCount(int id)
		{
			var instrument = GetInstrument(id);
			var tune = _tuneSo.GetTune(instrument.Tune);
			
			var firstNote = tune.Notes[tune.Notes.Length - 1];
			var lastNote = tune.Notes[0];
			
			// For example, Notes {64, …, 40} with 20 frets gives 64 - 40 + 20 - 1 = 43.
			var noteCount = lastNote - firstNote + instrument.FretsCount - 1;
			
			return noteCount;
		}
	}
}
