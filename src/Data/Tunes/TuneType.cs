/*
 * Lists three tuning kinds, numbered from zero in declaration order.
 */
namespace Data.Tunes
{
    public enum TuneType
    {
        EADGBE
        , DropD
        , DCEACD
    }
}
