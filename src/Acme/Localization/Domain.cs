/*
 * Models a serializable tree of localization domains, each holding named keys and child domains.
 * Lookups by name or id search a domain's own keys first and then recurse into children. Path and
 * AddPath walk or build a chain of child domains one name segment at a time. Deserialize flattens
 * the subtree into text lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acme.Localization.Enums;
using ModestTree;

namespace Acme.Localization
{
    [Serializable]
    public class Domain
    {
        public string Name;

        public List<Domain> Domains = new List<Domain>();
        public List<Key> Keys = new List<Key>();

        public bool Exists(string key)
        {
            // Searches this domain's keys, then every descendant, so a key name counts as existing
            // anywhere in the subtree.
            return Keys.Any(x => x.Name == key) || Domains.Any(d => d.Exists(key));
        }

        public Key Find(string key)
        {
            Key result = Keys.SingleOrDefault(x => x.Name == key);

            if (result == null)
            {
                // Each child returns its own match or null. SingleOrDefault over the non-null
                // results throws if the name is found in more than one child subtree.
                result = Domains.Select(d => d.Find(key)).SingleOrDefault(k => k != null);
            }

            return result;
        }
        
        public Key FindById(string id)
        {
            Key result = Keys.SingleOrDefault(x => x.Id == id);
            if (result == null)
            {
                result = Domains.Select(d => d.FindById(id)).SingleOrDefault(k => k != null);
            }
            return result;
        }

        public void Add(string name, string id, Language[] languages)
        {
            // Uniqueness is checked across the whole subtree via Exists, not just against this
            // domain's own keys.
            Assert.That(!Exists(name), "Key \"" + name + "\" already exists");
            var values = new Value[languages.Length];
            for (int i = 0, l = languages.Length; i < l; i++)
            {
                values[i] = new Value
                {
                    Language = languages[i],
                    Text = string.Empty
                };
            }
            Keys.Add(new Key
            {
                Name = name,
                Id = id,
                Values = values
            });
        }

        public Domain Path(params string[] domains)
        {
            // The first segment may match this domain itself or one of its direct children, and
            // domains must hold at least one element.
            var result = Name == domains[0] ? this : Domains.FirstOrDefault(d => d.Name == domains[0]);
            if (result == null || domains.Length == 1)
            {
                return result;
            }
            
            var path = new string[domains.Length - 1];
            for (int i = 1; i < domains.Length; i++)
            {
                path[i - 1] = domains[i];
            }
            return result.Path(path);
        }

        public Domain AddPath(params string[] domains)
        {
            // Unlike Path, this only matches children. It reuses an existing child and creates
            // missing ones, so a second call with the same segments adds nothing.
            var result = Domains.FirstOrDefault(d => d.Name == domains[0]);
            if (result == null)
            {
                result = new Domain
                {
                    Name = domains[0]
                };
                Domains.Add(result);
            }
            
            if (domains.Length == 1)
            {
                return result;
            }
            
            var path = new string[domains.Length - 1];
            for (int i = 1; i < domains.Length; i++)
            {
                path[i - 1] = domains[i];
            }
            return result.AddPath(path);
        }

        /// <summary>
        /// Child domains are written before this domain's own keys. For path "ui.menu.", key
        /// "play", id "k1" and texts "Play" and "Jouer", the line is "ui.menu.play[k1];Play;Jouer;"
        /// plus a newline.
        /// </summary>
        public void Deserialize(StringBuilder builder, string path)
        {
            foreach (var domain in Domains)
            {
                domain.Deserialize(builder, path + domain.Name + ".");
            }
            foreach (var key in Keys)
            {
                builder.Append(path)
                    .Append(key.Name)
                    .Append($"[{key.Id}]")
                    .Append(";");
                foreach (var value in key.Values)
                {
                    builder.Append(value.Text).Append(";");
                }
                builder.Append("\n");
            }
        }
    }
}
