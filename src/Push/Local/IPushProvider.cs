namespace Push.Local
{

    /// <summary>
    /// Push notification API.
    /// </summary>
    public interface IPushProvider
    {

        /// <summary>
        /// Sends local push.
        /// </summary>
        /// <param name="id">Enum for custom id.</param>
        /// <param name="title">Title of push notification.</param>
        /// <param name="message">Text message of push notification.</param>
        /// <param name="startDelay">Time in miliseconds before initial push.</param>
        /// <param name="repeatDelay">Time in miliseconds between each push.</param>
        /// <param name="repeatCount">Number counter of repeat action.</param>
        void SendPush(PushId id, string title, string message, long startDelay, long repeatDelay, int repeatCount);
        
        /// <summary>
        /// Cancels push.
        /// </summary>
        /// <param name="id">Enum with custom id.</param>
        void CancelPush(PushId id);

        /// <summary>
        /// Cancels all local pushes, that was sended with this identifier.
        /// </summary>
        void CancelAllPush();
    }
}
