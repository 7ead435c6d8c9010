namespace Advertising.Interfaces
{

    /// <summary>
    /// Provider interface.
    /// </summary>
    public interface INativeProvider
    {

        /// <summary>
        /// Request next native ads data. Callback called when data is successfully loaded.
        /// </summary>
        void LoadMore();

        /// <summary>
        /// Returns total number of ads currently loaded.
        /// </summary>
        /// <returns>The total number of ads loaded.</returns>
        int Total();

        /// <summary>
        /// Returns native ad as JSON by <c>GetCurrentIndex</c>. Structure of JSON preserve Appodeal's Native JSON structure.
        /// Contains fields: package, title, desc, cta, age, store, rate, installs, icon, vast. 
        /// </summary>
        string GetCurrentJSON();

        /// <summary>
        /// Index of JSON from array of ads that represents by <c>GetCurrentJSON</c>.
        /// </summary>
        int GetCurrentIndex();

        /// <summary>
        /// Sends tracking click event to Appodeal's stats.
        ///
        /// Will send the click event of the native impression, if not called, <c>COMMON_ERROR_IMPRESSION_NOT_SENT</c> will be returned on server processing.
        /// </summary>
        /// <param name="index">Index of JSON from array of ads that represents by <c>GetCurrentJSON</c>.</param>
        void SendClick(int index);

        /// <summary>
        /// Sends tracking impression event to Appodeal's stats.
        ///
        /// Will send the native impression, if not called, <c>COMMON_ERROR_IMPRESSION_NOT_SENT</c> will be returned on server processing.
        /// </summary>
        /// <param name="index">Index of JSON from array of ads that represents by <c>GetCurrentJSON</c>.</param>
        void SendImpression(int index);

        /// <summary>
        /// Clears data inside memory.
        /// </summary>
        void Clean();

        /// <summary>
        /// Validates is app exists on device.
        /// </summary>
        /// <param name="package">Application's package path as ("com.example.test").</param>
        bool IsPackageExists(string package);
    }
}
