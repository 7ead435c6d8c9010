using UnityEngine;

namespace Spreadsheets
{
    /// <summary>
    /// Where the spreadsheet service is and how to sign in to it.
    /// </summary>
    [CreateAssetMenu(menuName = "Spreadsheets/Settings", fileName = "SpreadsheetSettings")]
    public class SpreadsheetSettings : ScriptableObject
    {
        [SerializeField] private string _url;
        [SerializeField] private string _spreadsheet;
        [SerializeField] private string _password;
        [SerializeField] private float _timeout = 10f;

        public string Url => _url;
        public string Spreadsheet => _spreadsheet;
        public string Password => _password;

        /// <summary>
        /// Seconds to wait for a reply.
        /// </summary>
        public float Timeout => _timeout;
    }
}
