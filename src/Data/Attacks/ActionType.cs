/*
 * Serializable action: a Uid string paired with an integer array named Strings.
 */
using System;

namespace Data.Attacks
{
    [Serializable]
    public class ActionType
    {
        public string Uid;
        public int [] Strings;
    }
}
