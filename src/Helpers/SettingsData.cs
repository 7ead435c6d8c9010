/*
 * Holds four settings flags: vibration defaults to off, the rest to on.
 */
namespace Helpers
{
    public class SettingsData
    {
        public bool Vibrations = false;
        public bool Right = true;
        public bool Attack = true;
        public bool NameNote = true;
    }
}
