/*
 * Asset holding an array of chord names, created from the Resource/StartAccords menu.
 */
using UnityEngine;

namespace Data.Accords
{
	[CreateAssetMenu(fileName = "StartAccords", menuName = "Resource/StartAccords")]
	public class StartAccords : ScriptableObject
	{
		[SerializeField] public string[] _startAccord;
	}
}
