/*
 * Static gate that says when a timed ad is due: the first call is always due, and after that one
 * is due every 15 minutes.
 */
using System;

namespace Extentons.Advertising
{
    public static class AdvertiseTime
    {
        private static DateTime _start;
        private static int _time = 0;
        private static int ADV_TIMER = 15;
        private static bool _first = true;
        
        private static void Save()
        {
            var dateTimeNow = DateTime.Now;
            _time = Convert.ToInt32((dateTimeNow - _start).TotalMinutes);
        }

        public static bool IsAdsTime()
        {
            if (_first)
            {
                _first = false;
                StartTimer();
                
                return true;
            }
            
            var dateTimeNow = DateTime.Now;
            TimeSpan timeSpan = dateTimeNow - _start;
            // Convert.ToInt32 rounds, so 14.6 minutes counts as 15. Surplus minutes carry over: 17
            // minutes gives a result of 2, the timer restarts, and the next ad is due after 13
            // more minutes.
            int resultMinutes = Convert.ToInt32(timeSpan.TotalMinutes) + _time;

            int result = resultMinutes - ADV_TIMER;
            bool isAdsTime = result >= 0;

            if (isAdsTime)
            {
                StartTimer();
                _time = result;
            }

            return isAdsTime;
        }

        public static void StartTimer()
        {
            _start = DateTime.Now;
        }
    }
}
