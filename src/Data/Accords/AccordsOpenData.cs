/*
 * Serializable container for a list of chord names, each paired with an Open flag.
 */
using System;
using System.Collections.Generic;

namespace Data.Accords
{
	[Serializable]
	public class AccordsOpenData
	{
		public List<OpenAccord> _OpenAccordses;
	}

	[Serializable]
	public class OpenAccord
	{
		public string Name;
		public bool Open;
	}
}
