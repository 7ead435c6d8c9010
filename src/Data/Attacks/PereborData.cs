/*
 * Serializable sequence of ActionData steps, each naming an action type by string and carrying an
 * integer Delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Data.Attacks
{
	[Serializable]
	public class PereborData
	{
		[SerializeField] private string _name;
		
		public List<ActionData> Actions;
	}

	[Serializable]
	public class ActionData
	{
		public string ActionType;
		public int Delay;
	}
}
