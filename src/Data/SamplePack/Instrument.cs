/*
 * Serializable sample catalogue: an Istrument groups Sample records under a SampleType, and each
 * Sample pairs a path with an IndexNote.
 */
using System;
using System.Collections.Generic;
using Data.Instruments;

namespace Data.SamplePack
{
    [Serializable]
    public class Istrument
    {
        public SampleType Name;
        public List<Sample> Samples;
    }

    [Serializable]
    public class Sample

    {
        public string Path;
        public IndexNote Note;
    }
}
