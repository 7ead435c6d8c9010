/*
 * Stores localization keys in a tree of Domain objects under a list of top-level domains,
 * alongside the language list. Lookups resolve a dotted domain path such as "menu.options" through
 * Find and Domain.Path, then search keys inside that domain. Adding a key creates its domain path
 * on demand and gives it one empty value per language. Deserialize joins every domain's lines into
 * one text block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acme.Localization.Enums;
using UnityEngine;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Data", fileName = "Localization[Obsolete]")]
    [Obsolete]
    public class LocalizationData : ScriptableObject
    {
        public Language[] Languages => _languages;
        public List<Domain> Domains => _domains;

        [SerializeField]
        private Language[] _languages;

        [SerializeField]
        private List<Domain> _domains;
        
        /// <summary>
        /// Returns null when the domain is missing; otherwise Domain.Find searches that domain and
        /// all of its descendants.
        /// </summary>
        public Key Get(string searchDomain, string searchKey)
        {
            var domain = Find(searchDomain);
            return domain == null ? null : domain.Find(searchKey);
        }

        public Key Get(string search)
        {
            // Expects "domain:key", so "menu.options:title" gives domain "menu.options" and key
            // "title". A string without a colon fails on elements[1].
            var elements = search.Split(':');
            return Get(elements[0], elements[1]);
        }

        public Domain Find(string domain)
        {
            if (!domain.Contains("."))
            {
                return Domains.SingleOrDefault(x => x.Name == domain);
            }
            var domains = domain.Split('.');
            // Picks the single top-level domain whose Path accepts the segments, then walks the
            // path again to return the deepest domain. SingleOrDefault throws if several top-level
            // domains accept it.
            var d = Domains.SingleOrDefault(x => x.Path(domains) != null);
            if (d == null)
            {
                return null;
            }
            return d.Path(domains);
        }

        /// <summary>
        /// Returns the top-level domain that has the key somewhere in its subtree, not the domain
        /// that directly holds it.
        /// </summary>
        public Domain FindById(string id)
        {
            for (int i = 0, l = Domains.Count; i < l; i++)
            {
                if (Domains[i].FindById(id) != null)
                {
                    return Domains[i];
                }
            }
            return null;
        }

        public Key FindKeyById(string id)
        {
            for (int i = 0, l = Domains.Count; i < l; i++)
            {
                var key = Domains[i].FindById(id);
                if (key != null)
                {
                    return key;
                }
            }
            return null;
        }

        public void AddKey(string domain, string key)
        {
            var d = Find(domain);
            if (d == null)
            {
                d = AddDomain(domain);
            }

            d.Add(key, GenerateId(), _languages);
        }
        
        /// <summary>
        /// Example "domain.subdomain"
        /// </summary>
        /// <param name="domain"></param>
        public Domain AddDomain(string domain)
        {
            Domain dom;
            // A name without a dot is appended directly as a new top-level domain.
            if (!domain.Contains("."))
            {
                dom = new Domain {Name = domain};
                Domains.Add(dom);
                return dom;
            }
            var domains = domain.Split('.');
            var result = Find(domains[0]);
            // When the first segment is new, the whole chain is built fresh. For example, "a.b.c"
            // adds a at top level, b under a and c under b, and returns c.
            if (result == null)
            {
                result = new Domain {Name = domains[0]};
                Domains.Add(result);
                for (int i = 1; i < domains.Length; i++)
                {
                    dom = new Domain {Name = domains[i]};
                    result.Domains.Add(dom);
                    result = dom;
                }
                return result;
            }
            
            // Otherwise the remaining segments go to AddPath, which reuses existing children.
            var path = new string[domains.Length - 1];
            for (int i = 1; i < domains.Length; i++)
            {
                path[i - 1] = domains[i];
            }
            return result.AddPath(path);
        }

        private string GenerateId()
        {
            return string.Empty;
        }
        
        public string Deserialize()
        {
            var builder = new StringBuilder();
            foreach (var domain in _domains)
            {
                domain.Deserialize(builder, domain.Name + ".");
            }
            return builder.ToString();
        }
    }
}
