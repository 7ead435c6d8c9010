/*
 * Shows or preloads a full-screen ad on every mode change and reports to analytics how long the
 * previous mode lasted. When the mode differs, ChangeMode stops the timer and sends a "lifetime"
 * event with the elapsed seconds bucketed into a label from _dictionary. It then restarts the
 * timer for the new mode.
 */
using Advertising;
using Analytics;
using Extentons.Advertising;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Helpers
{
    public class GameMode
    {
        [Inject] private AnalyticsController _analyticsController;
        [Inject] private FullScreenManager _fullScreenManager;

        private const string FS_EVENT = "full.screen";
        private DateTime _startTime;
        private DateTime _finishTime;

        private ModeGame _modeGame;

        /// <summary>
        /// Each entry covers start to start + length inclusive; for example, "2 min" spans 120 to
        /// 179 seconds, so 150 seconds falls there.
        /// </summary>
        private Dictionary<string, RangeInt> _dictionary = new Dictionary<string, RangeInt>() {
            {"1-9",new RangeInt(0,9) },
            {"10-19",new RangeInt(10,9) },
            {"20-29",new RangeInt(20,9) },
            {"30-59",new RangeInt(30,29)},


            {"1 min",new RangeInt(60,(int)TimeSpan.FromMinutes(1).TotalSeconds - 1)},
            {"2 min",new RangeInt(120,(int)TimeSpan.FromMinutes(1).TotalSeconds - 1) },
            {"3 min",new RangeInt(180,(int)TimeSpan.FromMinutes(1).TotalSeconds -1) },
            {"4 min",new RangeInt(240,(int)TimeSpan.FromMinutes(1).TotalSeconds -1) },
            {"5-9 min",new RangeInt(300,(int)TimeSpan.FromMinutes(5).TotalSeconds - 1)},
            {"10-19 min",new RangeInt(600,(int)TimeSpan.FromMinutes(10).TotalSeconds - 1)},
            {"20-29 min",new RangeInt(1200,(int)TimeSpan.FromMinutes(10).TotalSeconds - 1)},
            {"30-59 min",new RangeInt(1800,(int)TimeSpan.FromMinutes(30).TotalSeconds - 1)},

            {"1-2 hour",new RangeInt(3600,(int)TimeSpan.FromHours(1).TotalSeconds) },
            {"2+ hour",new RangeInt(7200,(int)TimeSpan.FromDays(1).TotalSeconds) }
        };

        public void ChangeMode(ModeGame modeGame)
        {
            if (AdvertiseTime.IsAdsTime())
            {
                _fullScreenManager.SetPlacement(FS_EVENT);
                // Preload реклама;
                _fullScreenManager.ShowOrPreload();
            }
            else
            {
                _fullScreenManager.ShowInterstitial();
            }
            // Choosing the same mode again sends nothing but still restarts the timer below, so
            // the time measured so far is not reported.
            if (modeGame != _modeGame)
            {
                FinishTimer();
            }
            StartTimer();
            _modeGame = modeGame;
        }
        private void StartTimer()
        {
            _startTime = DateTime.Now;
        }
        private void FinishTimer()
        {
            _finishTime = DateTime.Now;
            var sumTimer = _finishTime - _startTime;
            // No event is reported while the stored mode is None.
            if (_modeGame != ModeGame.None)
                SendEvent((int)sumTimer.TotalSeconds);
        }

        private void SendEvent(int second)
        {
            var parameters = new Dictionary<string, object>();
            string range = FindRange(second);

            // The event carries one parameter, keyed by the mode name, whose value is the duration
            // label.
            parameters.Add(_modeGame.ToString(), range);

            _analyticsController.SendEvent("lifetime", parameters);
            parameters.Clear();
        }
        private string FindRange(int second)
        {
            // Returns the first label, in enumeration order, whose range contains the value.
            // Values past every range, above 93600 seconds for "2+ hour", get the fallback label.
            foreach (var pair in _dictionary)
            {
                var range = pair.Value;
                int min = range.start;
                int max = range.start + range.length;
                if (second >= min && second <= max)
                    return pair.Key;
            }
            return "overDofiga";
        }
    }
}
