/*
 * Asset grouping the DefaultTemp and TimeString integers with lists of PereborData and ActionType
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Data.Attacks
{
    [CreateAssetMenu(fileName = "Attacks", menuName = "Resource/Attacks")]
    public class AttacksData : ScriptableObject
    {
	    public int DefaultTemp;
	    public int TimeString;
	    public List<PereborData> Perebors;
	    public List<ActionType> Types;
    }
}
