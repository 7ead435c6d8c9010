/*
 * Tracks which accords are unlocked and persists that state as JSON in PlayerPrefs. Load must run
 * before Change or IsLocked, since both read _accordsOpenData. A missing save is rebuilt from the
 * accord pack with only the start accords open.
 */
using Data.Accords;
using ModestTree;
using UnityEngine;
using Zenject;

namespace Managers
{
    public class AccordOpenManager
    {
        private readonly string _key = "openaccord";
        [Inject] private AccordsPack _accordsPack;
        private AccordsOpenData _accordsOpenData;
        [Inject] private StartAccords _startAccords;

        public void Change(string name)
        {
            // Find returns null for an unknown name, which then fails on the next line; the same
            // holds in IsLocked.
            var search = _accordsOpenData._OpenAccordses.Find(i => i.Name == name);
            search.Open = true;
            Save();
            // Reloading reads back the string just written, so the in-memory data matches what was
            // stored.
            Load();
        }

        public bool IsLocked(string name)
        {
            var search = _accordsOpenData._OpenAccordses.Find(i => i.Name == name);
            if (!search.Open)
            {
                return true;
            }
            return false;
        }

        public void Save()
        {
            var save = JsonUtility.ToJson(_accordsOpenData);
            if (save.IsEmpty())
            {
                Debug.Log("SAVE@@");
            }
            PlayerPrefs.SetString(_key, save);
        }

        public void Load()
        {
            var load = PlayerPrefs.GetString(_key);
            if (load.IsEmpty())
            {
                // A freshly built state is not written to PlayerPrefs here; it is stored on the
                // next Save or Change.
                _accordsOpenData = new AccordsOpenData();
                _accordsOpenData._OpenAccordses = new System.Collections.Generic.List<OpenAccord>();

                foreach (var i in _accordsPack.Accordses)
                {
                    var re = new OpenAccord();
                    re.Name = i.Name;
                    re.Open = false;

                    _accordsOpenData._OpenAccordses.Add(re);
                }

                foreach (var chord in _startAccords._startAccord)
                {
                    var search = _accordsOpenData._OpenAccordses.Find(i => i.Name == chord);
                    // Each start accord name must exist in the pack, or search is null.
                    search.Open = true;
                }
            }
            else
            {
                _accordsOpenData = JsonUtility.FromJson<AccordsOpenData>(load);
                return;
            }
        }
    }
}
