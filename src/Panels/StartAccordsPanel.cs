/*
 * Holds the quick-access chord row of at most six tiles and keeps it in PlayerPrefs. Awake
 * restores the row from the saved string or, on first run, from the injected defaults. AddAccord
 * and DeleteAccord change the row and save after each change. Pressing a tile selects it and
 * applies its fingering through the instrument manager, and pressing the selected tile again
 * clears it and opens all strings.
 */
using System;
using System.Collections.Generic;
using Data.Accords;
using Managers;
using ModestTree;
using UnityEngine;
using Zenject;

namespace Panels
{
    public class StartAccordsPanel : MonoBehaviour
    {
        [SerializeField] private InstrumentManager _instrumentManager;
        
        [Inject] private AccordsPack _accordPack;
        [Inject] private StartAccords _startAccords;
        [Inject] private DiContainer _diContainer;
        [Inject] private AccordOpenManager _accordOpenManager;
        /// <summary>
        /// The current or last selected tile; null until the first press.
        /// </summary>
        private AccordView  _accord;
        
        [SerializeField] private AccordView _accordView;
        
     
        [SerializeField] private List<AccordView> _accordViews = new List<AccordView>();

        private readonly string _accordsSaveKey = "Start.Accord";
        private char _splitChar = '.';

        private void Awake()
        {
            Load();
        }

        private void Load()
        {
     
            string accord = PlayerPrefs.GetString(_accordsSaveKey);

            string[] accords;
            // HasKey, not an empty string, decides first run, so a saved empty row stays empty
            // instead of falling back to the defaults.
            if (!PlayerPrefs.HasKey(_accordsSaveKey))
            {
                accords = _startAccords._startAccord;
            }
            else
            {
                accords = accord.Split(_splitChar);
            }
            InitializeAccord(accords);

        }

        private void Save()
        {
            string accord = string.Empty;
            foreach (AccordView accordView in _accordViews)
            {
                string name = accordView.Name;
               // Every name gets a trailing separator: Am and C save as "Am.C.", which splits into
               // Am, C and an empty entry that InitializeAccord skips. A name containing '.' would
               // load back as two entries.
               accord += name + _splitChar;
            }

            PlayerPrefs.SetString(_accordsSaveKey,accord);
        }

        private void InitializeAccord(string[] accords)
        {
            foreach (string accorde in accords)
            {
                if (!accorde.IsEmpty())
                {
                    AddAccord(accorde);
                }
                
            }
        }

        public List<AccordView> GetAccordViews()
        {
            return _accordViews;
        }
        

        public bool  AddAccord(string name)
        {
            if (_accordViews.Count >= 6)
            {
                return false;
            }
            AccordView accordView = Instantiate(_accordView, Vector3.zero, Quaternion.identity, transform);
           
            accordView.InitiliazeStartAccord(name,Press);
            // The open manager is loaded before the add and saved after it, and the whole row is
            // saved, so restoring in Awake rewrites the same string once per chord.
            _accordOpenManager.Load();
            _accordViews.Add(accordView);
            
            if (_diContainer != null)
            {
                _diContainer.Inject(accordView);
            } 
             _accordOpenManager.Save();
             Save();
            return true;
            
            
        }

        public void DeleteAccord(string name)
        {
            // Removes only the first tile with that name; an unknown name changes nothing.
            AccordView accord = _accordViews.Find(x => x.Name ==name);

            if (accord == null)
            {
                return;
            }
            _accordViews.Remove(accord);
            Destroy(accord.gameObject);
            Save();
            
            
        }

        private void Press(AccordView accordView)
        {
            // Same tile again: Toogle returning false means it was just turned off, so strings
            // open and no fingering is applied, while true falls through to apply it again. A new
            // tile is turned on, the old one turned off, and the new tile becomes the selection.
            if (accordView == _accord)
            {
                if (!_accord.Toogle())
                {
                    _instrumentManager.OpenAccord();
                    return;
                }
            }
            else
            {
                accordView.OnAccord();
                if (_accord != null)
                {
                    _accord.OffAccord();
                }
                _accord = accordView;
            }
            _instrumentManager.SetFingering(_accord.Name);
        }
        
        
    }
}
