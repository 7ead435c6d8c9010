using System;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    /// <summary>
    /// The text of a key in one language.
    /// </summary>
    [Serializable]
    public class Value
    {
        public Language Language;
        public string Text;
    }
}
