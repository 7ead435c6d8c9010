/*
 * Holds a flat list of localization keys, each with a name and an id, plus the language list used
 * to seed new keys. Keys are looked up by id or name, and additions reject duplicate names and
 * ids. GenerateId draws random ids until it finds one not yet in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;
using Acme.Utils;
using UnityEngine;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Database", fileName = "Localization")]
    public class PlainLocalizationData : ScriptableObject
    {
        public Language[] Languages => _languages;
        public List<Key> Keys => _keys;

        [SerializeField]
        private Language[] _languages;
        [SerializeField]
        private List<Key> _keys;

        /// <summary>
        /// Find key by id
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public Key Get(string uid)
        {
            // Single throws when no key, or more than one key, has this id; FindById returns null
            // instead.
            return _keys.Single(key => key.Id == uid);
        }

        public Key FindById(string uid)
        {
            return _keys.SingleOrDefault(key => key.Id == uid);
        }

        /// <summary>
        /// Find key by name
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public Key Find(string search)
        {
            return _keys.SingleOrDefault(key => key.Name == search);
        }

        public void Add(Key key)
        {
            if (Find(key.Name) != null)
            {
                // The name is checked before the id, so a key that duplicates both reports the
                // name.
                throw new ArgumentException($"Key wit name \"{key.Name}\" is exists");
            }

            if (_keys.Any(k => k.Id == key.Id))
            {
                throw new ArgumentException($"Key with id \"{key.Id}\" is exists");
            }

            _keys.Add(key);
        }

        public void Add(string key)
        {
            ModestTree.Assert.That(Find(key) == null, "Key \"" + key + "\" already exists");
            // Values follow the order of _languages, and each starts with empty text.
            var values = new Value[_languages.Length];
            for (int i = 0, l = _languages.Length; i < l; i++)
            {
                values[i] = new Value
                {
                    Language = _languages[i],
                    Text = string.Empty
                };
            }
            Keys.Add(new Key
            {
                Name = key,
                Id = GenerateId(),
                Values = values
            });
        }

        public void ClearKeys()
        {
            _keys.Clear();
        }

        private string GenerateId()
        {
            // Retries StringUtils.Random(24) until FindById finds no clash. After 100 attempts,
            // each try uses StringUtils.Random(32) instead.
            int attempts = 0;
            while (true)
            {
                string id = StringUtils.Random(24);
                if (++attempts > 100)
                {
                    id = StringUtils.Random(32);
                }
                if (FindById(id) == null)
                {
                    return id;
                }
            }
        }
    }
}
