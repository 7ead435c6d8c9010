/*
 * Base asset that holds one inspector-set string, exposed read-only, with an empty Clear that
 * subclasses can override.
 */
using UnityEngine;

namespace Survival.Models
{
    public class DownloadableScriptableObject : ScriptableObject
    {
        [SerializeField] private string _spreadSheetDownloader;

        public virtual void Clear()
        {
        }

        public string SpreadSheetDownloader => _spreadSheetDownloader;

    }
}
