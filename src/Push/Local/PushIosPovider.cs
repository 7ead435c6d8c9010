/*
 * Implements IPushProvider with empty method bodies, so none of its calls has any effect.
 */
namespace Push.Local
{
    public class PushIosPovider : IPushProvider
    {
        public PushIosPovider()
        {
            Initialize();
        }

        public void SendPush(PushId id, string title, string message, long startDelay, long repeatDelay, int repeatCount)
        {
        }

        public void CancelPush(PushId id)
        {
        }

        public void CancelAllPush()
        {
        }

        public void Initialize()
        {
        }
    }
}
