using System;
using Advertising.Enums;

namespace Advertising.Interfaces
{

    /// <summary>
    /// Provider interface.
    /// </summary>
    public interface IAdvertiseProvider
    {

        /// <summary>
        /// Shows advertisement if it's loaded.
        /// </summary>
        /// <param name="onShowResult">Callback that returns a <c>Result</c>.</param>
        void Show(Action<Result> onShowResult);

        /// <summary>
        /// Tries to preload an advertisement and receives a result.
        /// </summary>
        /// <param name="onPreloadResult">Callback that returns a <c>Result</c>.</param>
        void Preload(Action<Result> onPreloadResult);
        
        /// <summary>
        /// Will returns bool, if video ads is ready.
        /// </summary>
        bool IsReady();

        /// <summary>
        /// Current state of the advertisement.
        /// </summary>
        AdState GetState();
    }
}
