/*
 * Lists three sample pack kinds, numbered from zero in declaration order.
 */
namespace Data.SamplePack
{
    public enum SampleType
    {
        Acoustic
        , HardRock
        , Ethno
    }
}
