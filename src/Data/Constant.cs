/*
 * Shared prefix for log messages, used by InstrumentPack's error log.
 */
namespace Data
{
    public static class Constant
    {
        public static string LOG_KEY = "Guitar_key| ";
    }
}
