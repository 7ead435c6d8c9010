/*
 * Serializable instrument entry with its tuning, fret count and sample type, read by
 * InstrumentPack.
 */
using System;
using Data.SamplePack;
using Data.Tunes;

namespace Data.Instruments
{
    [Serializable]
    public class Instrument
    {
        public TuneType Tune;
        public int FretsCount;
        public SampleType Name;
    }
}
