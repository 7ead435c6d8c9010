/*
 * Shows one chord tile with its name, an on/off image pair and a lock mark. Clicking an unlocked
 * tile passes the tile to the press callback set in InitiliazeStartAccord. Clicking a locked one
 * shows a video ad, whose result goes to Unlock. Lock state lives in the injected
 * AccordOpenManager, which the tile loads and saves around its reads and changes.
 */
using System;
using System.Collections.Generic;
using Advertising;
using Analytics;
using Data.Accords;
using Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Panels
{
    public class AccordView: MonoBehaviour,IPointerClickHandler
    {
        [SerializeField] private Image _accordImageOn;
        [SerializeField] private Image _accordImageOff;
        [SerializeField] private bool _clamping;
        
        public  Image _lockImage;
        [SerializeField] private Text _text;
        
        [SerializeField] public string Name;
        [SerializeField] private bool _lock;
        private AccordOpenManager _accordOpenManager;
        private VideoADS _videoAds;
        private Action<AccordView> _press;
        private Action<bool> unlock;
        
        
        private StartAccords _startAccords;
        private AnalyticsController _analyticsController;

      

        [Inject]
        public void Initialize(AdvertiseManager advertiseManager,StartAccords startAccords, AccordOpenManager accordOpenManager, VideoADS videoAds,AnalyticsController analyticsController)
        {
            
            _videoAds = videoAds;
            _accordOpenManager = accordOpenManager;
            _analyticsController = analyticsController;
            
        }


        /// <summary>
        /// Both panels inject a tile right after creating it and Start runs later, so the open
        /// manager is set; loading first makes the lock mark reflect stored state.
        /// </summary>
        private void Start()
        {
            _accordOpenManager.Load();
            LoadView();
        }

        public void LoadView()
        {
            _text.text = Name;
            _lockImage.gameObject.SetActive(_accordOpenManager.IsLocked(Name));
            _accordOpenManager.Save();
        }

        public void InitiliazeStartAccord(string name, Action<AccordView> press)
        {
            Name = name;
            _press = press;

        }
        /// <summary>
        /// The setter keeps the two images in step, so the on and off images are never shown
        /// together; state should change only through it.
        /// </summary>
        public bool Clamping
        {
            get => _clamping;
            private set
            {
                _clamping = value;
                
                _accordImageOn.gameObject.SetActive(_clamping);
                _accordImageOff.gameObject.SetActive(!_clamping);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            
            // Redraws the label and lock mark from the manager's current state before deciding
            // which branch to take.
            LoadView();
       
            if (!_accordOpenManager.IsLocked(Name))
            {
                _press.Invoke(this);
            }
            else
            {

                _videoAds.Show(Unlock);
              
            }
      
        }
        

        /// <summary>
        /// Receives whether the ad result counts as success. Only then is the name passed to
        /// Change, the view redrawn and an analytics event sent with the chord name; otherwise the
        /// only effect is a log line.
        /// </summary>
        private void Unlock(bool unlock)
        {
            if (unlock)
            {
                    _accordOpenManager.Load();
                     _accordOpenManager.Change(Name);
                     LoadView();
                     Dictionary<string, object> data = new Dictionary<string, object>();
                     data.Add("accords",Name);
                     _analyticsController.SendEvent("ad.impression.vast",data);
                     data.Clear();
                     Debug.Log("VIDEOADS : UNLOCK");
                     return;
            }
            
            Debug.Log("VIDEOADS : FAIL");
            

        }

        public void OffAccord()
        {
            SetAccord(false);
        }

        public void OnAccord()
        {
            SetAccord(true);
        }
       
        public void SetAccord(bool on)
        {
            Clamping = on;
        } 

        /// <summary>
        /// Flips the state through the setter and returns the new value, which callers use to tell
        /// a select from a deselect.
        /// </summary>
        public bool Toogle()
        {
            Clamping = !Clamping;

            return Clamping;
        }

        private void OnApplicationQuit()
        {
            _accordOpenManager.Save();
        }
    }
}
