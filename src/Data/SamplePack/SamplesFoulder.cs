/*
 * Zenject ScriptableObjectInstaller asset carrying the Istrument sample catalogue and a folder
 * path that defaults to Instruments.
 */
using System.Collections.Generic;
using Data.Instruments;
using Zenject;
using UnityEngine;
using UnityEngine.Serialization;

namespace Data.SamplePack
{
    [CreateAssetMenu(fileName = "SamplesFoulder", menuName = "Resource/Samples")]
    public class SamplesFoulder : ScriptableObjectInstaller
    {
        public List<Istrument> Instruments;

        public string FolderPath = "Instruments";
    }
}
