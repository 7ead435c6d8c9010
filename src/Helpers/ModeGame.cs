/*
 * Lists five modes; None comes first, so it is the default zero value.
 */
namespace Helpers
{
    public enum ModeGame
    {
        None,
        Menu,
        Settings,
        Accord,
        Solo
    }
}
