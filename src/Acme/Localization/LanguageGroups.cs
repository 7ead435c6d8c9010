using System;
using Acme.Localization.Enums;
using UnityEngine;

namespace Acme.Localization
{
    /// <summary>
    /// Groups of related languages, used to pick a substitute for a language that has no texts.
    /// </summary>
    [CreateAssetMenu(menuName = "Acme/Localization/Language Groups", fileName = "LanguageGroups")]
    public class LanguageGroups : ScriptableObject
    {
        [SerializeField]
        private Group[] _groups;

        /// <summary>
        /// Maps a system language to the language of the same name; anything else gives English.
        /// </summary>
        public static Language Convert(SystemLanguage language)
        {
            Language result;
            return Enum.TryParse(language.ToString(), out result) ? result : Language.English;
        }

        /// <summary>
        /// The wanted language if available, else the first available language of a group that
        /// holds it, else the first available language.
        /// </summary>
        public Language FindSubstitution(Language[] available, Language wanted)
        {
            if (Array.IndexOf(available, wanted) >= 0)
            {
                return wanted;
            }
            foreach (var group in _groups)
            {
                if (Array.IndexOf(group.Languages, wanted) < 0)
                {
                    continue;
                }
                foreach (var language in group.Languages)
                {
                    if (Array.IndexOf(available, language) >= 0)
                    {
                        return language;
                    }
                }
            }
            return available[0];
        }

        /// <summary>
        /// Languages that can stand in for one another.
        /// </summary>
        [Serializable]
        public class Group
        {
            public Language[] Languages;
        }
    }
}
