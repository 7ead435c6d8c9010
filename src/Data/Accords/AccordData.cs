/*
 * Serializable record pairing a chord name with its fingering, as listed in AccordsPack.
 */
using System;
using UnityEngine;

namespace Data.Accords
{
	[Serializable]
	public class AccordData
	{
		public string Name;
		public Fingering Fingering;
	}
}
