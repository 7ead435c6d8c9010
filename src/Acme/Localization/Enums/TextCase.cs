namespace Acme.Localization.Enums
{

    /// <summary>
    /// Case of `TMP_Text`.
    /// </summary>
    public enum TextCase
    {
        /// <summary>
        /// Do not to modify.
        /// </summary>
        Default = 0,
        
        /// <summary>
        /// Tranform to lowwer case.
        /// </summary>
        Lowwer = 1,
        
        /// <summary>
        /// Tranform to upper case.
        /// </summary>
        Upper = 2
    }
}
