/*
 * Serializable tuning: a TuneType name and an integer Notes array, which InstrumentPack reads from
 * both ends.
 */
using System;

namespace Data.Tunes
{
	[Serializable]
	public class Tune
	{
		public TuneType Name;
		public int [] Notes;
	}
}
