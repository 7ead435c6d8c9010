/*
 * Plain holder of two integers, OpenNote and NoteCount.
 */
namespace Data.Instruments
{
	public class Struna
	{
		public int OpenNote;
		public int NoteCount;
	}
}
