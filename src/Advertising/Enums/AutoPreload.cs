/*
 * Bit flags for autopreload, combined with |; for example, 3 enables both.
 */
namespace Advertising.Enums
{
    public static class AutoPreload
    {
        public static readonly int Interstitial = 1 << 0;
        public static readonly int Video = 1 << 1;
    }
}
