/*
 * Chord asset holding chord records plus arrays of note names and type suffixes. GetSorted orders
 * the records note by note, then type by type, and adds null wherever no name matches. GetNameNote
 * names an absolute note index relative to where D sits in AccordNote.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Data.Accords
{
	[CreateAssetMenu(fileName = "Accords", menuName = "Resource/Accords")]
	public class AccordsPack : ScriptableObject
	{
		[SerializeField] public List<AccordData> Accordses;

		[SerializeField] public string[] AccordNote;

		[SerializeField] public string[] AccordType;

		private const string FIRST_NOTE = "D";

		const int FIRST_INDEX_NOTE = 23;
		
		public List<AccordData> GetSorted()
		{
			var subList = new List<AccordData>();

			for (var i = 0; i < AccordNote.Length; i++)
			{
				for (var j = 0; j < AccordType.Length; j++)
				{
					var lookingName = AccordNote[i] + AccordType[j];

					var sample = Accordses.Find(x => x.Name == lookingName);

					subList.Add(sample);
				}
			}
			
			return subList;
		}

		public string GetNameNote(int indexNote)
		{
			var indexFN = indexNote - FIRST_INDEX_NOTE;

			var nameFN = Array.Find(AccordNote, i => i == FIRST_NOTE);
			var indexF = Array.FindIndex(AccordNote, i => i == nameFN);

			// For example, with D at index 2, note 23 gives index 2 and octave 0, which yields the
			// plain name, while note 35 gives index 2 with octave 1 appended.
			int newIndex = (indexFN + indexF) % 12;
			int countOctave = (indexFN + indexF) / 12;
			
			string nameNote = AccordNote[newIndex];
			string name = nameNote + countOctave;
			
			if (countOctave == 0)
			{
				name = nameNote;
			}
			return name;
		}
	}
}
