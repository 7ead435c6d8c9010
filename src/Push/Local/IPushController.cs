namespace Push.Local
{
    /// <summary>
    /// Interface to controle push notification system.
    /// </summary>
    public interface IPushController
    {

        /// <summary>
        /// Sends local push.
        /// </summary>
        /// <param name="title">Text displayed as a title.</param>
        /// <param name="message">Text display as a message.</param>
        /// <param name="delay">Time in milisceonds before notificaton will be triggered.</param>
        void SendPush(PushId id, string title, string message, long delay);
        
        /// <summary>
        /// Sends repeating local push with a custom interval of time range in sceonds milisceonds.
        /// </summary>
        /// <param name="title">Text displayed as a title.</param>
        /// <param name="message">Text display as a message.</param>
        /// <param name="startDelay">Time in milisceonds before first notificaton will be triggered.</param>
        /// <param name="repeatDelay">Time range in milisceonds between push notifications.</param>
        /// <param name="repeatCount">Count of repeats.</param>
        void SendRepeatPush(PushId id, string title, string message, long startDelay, long repeatDelay, int repeatCount);
        
        /// <summary>
        /// Sends local push on specific hour in near future day.
        /// If hour has already passed, then this push will be move on next day.
        /// </summary>
        /// <param name="title">Text displayed as a title.</param>
        /// <param name="message">Text display as a message.</param>
        /// <param name="hour">Time in hour.</param>
        void SendPushInHour(PushId id, string title, string message, int hour);

        /// <summary>
        /// Cancels local push notification, that was sended by this <c>PushId</c>
        /// </summary>
        /// <param name="id">ID of canselable push.</param>
        void CancelPush(PushId id);

        /// <summary>
        /// Cancels all local pushes, that was sended with this identifier.
        /// </summary>
        void CancelAllPush();
    }
}
