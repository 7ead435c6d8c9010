/*
 * Serializable wrapper around one integer note index, set through the constructor.
 */
using System;

namespace Data.Instruments
{
    [Serializable]
    public class IndexNote
    {
        public int Index;

        public IndexNote(int index)
        {
            Index = index;
        }
    }
}
