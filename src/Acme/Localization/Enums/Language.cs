namespace Acme.Localization.Enums
{

    /// <summary>
    /// Possible languages (<see href="http://www.loc-standard.org/resources/langid/endonyms.htm"/>).
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Belarusian.
        /// </summary>
        Belarusian = 0,
        
        /// <summary>
        /// Bulgarian.
        /// </summary>
        Bulgarian,
        
        /// <summary>
        /// Catalan.
        /// </summary>
        Catalan,
        
        /// <summary>
        /// Czech.
        /// </summary>
        Czech,
        
        /// <summary>
        /// Simplyfied chinese.
        /// </summary>
        ChineseSimplified,

        /// <summary>
        /// Traditional chinese.
        /// </summary>
        ChineseTraditional,

        /// <summary>
        /// Danish.
        /// </summary>
        Danish,
        
        /// <summary>
        /// Dutch.
        /// </summary>
        Dutch,
        
        /// <summary>
        /// English.
        /// </summary>
        English,
        
        /// <summary>
        /// Estonian.
        /// </summary>
        Estonian,
        
        /// <summary>
        /// Finnish.
        /// </summary>
        Finnish,
        
        /// <summary>
        /// French.
        /// </summary>
        French,
        
        /// <summary>
        /// German.
        /// </summary>
        German,
        
        /// <summary>
        /// Greek.
        /// </summary>
        Greek,
        
        /// <summary>
        /// Italian.
        /// </summary>
        Italian,
        
        /// <summary>
        /// Japanese.
        /// </summary>
        Japanese,
        
        /// <summary>
        /// Korean.
        /// </summary>
        Korean,
        
        /// <summary>
        /// Latvian.
        /// </summary>
        Latvian,
        
        /// <summary>
        /// Norwegian.
        /// </summary>
        Norwegian,
        
        /// <summary>
        /// Polish.
        /// </summary>
        Polish,
        
        /// <summary>
        /// Portuguese.
        /// </summary>
        Portuguese,

        /// <summary>
        /// Russian.
        /// </summary>
        Russian,
        
        /// <summary>
        /// Serbo-Croatian
        /// </summary>
        SerboCroatian,

        /// <summary>
        /// Slovak.
        /// </summary>
        Slovak,
        
        /// <summary>
        /// Slovenian.
        /// </summary>
        Slovenian,
        
        /// <summary>
        /// Spanish
        /// </summary>
        Spanish,
        
        /// <summary>
        /// Swedish.
        /// </summary>
        Swedish,
        
        /// <summary>
        /// Thai.
        /// </summary>
        Thai,
        
        /// <summary>
        /// Turkish.
        /// </summary>
        Turkish,
        
        /// <summary>
        /// Ukranian.
        /// </summary>
        Ukrainian,
        
        /// <summary>
        /// Vietnamese.
        /// </summary>
        Vietnamese
    }
}
