/*
 * Serializable fingering: the tuning it applies to and a list of signed byte values in Strings.
 */
using System;
using System.Collections.Generic;
using Data.Tunes;
using UnityEngine;

namespace Data.Accords
{
    [Serializable]
    public class Fingering
    {
        public TuneType Tune;
        public List<sbyte> Strings;
    }
}
