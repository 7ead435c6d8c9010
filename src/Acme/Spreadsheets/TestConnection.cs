/*
 * Declares a class with no members.
 */
namespace Acme.Spreadsheets
{
    public class TestConnection
    {
   }
}
