/*
 * Builds form posts for a spreadsheet backend and runs them through SpreadsheetConnection.Create,
 * which adds credentials, posts the form and calls back with the response text only on success.
 * Each public method is a Unity coroutine, so nothing is sent until its enumerator runs, and
 * yielding Create makes it wait for the whole request. Write actions pass Log, so their responses
 * are only printed; reads hand the text to a parser that skips a tag and splits a header from JSON
 * at the end marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Acme.Spreadsheets
{
    public class Spreadsheet
    {
        private readonly SpreadsheetConnection _connection;
        
        private static string _currentStatus = string.Empty;

        private const string MsgObjData = "OBJ_DATA";
        private const string MsgTblData = "TBL_DATA";
        private const string MsgTblsData = "TBLS_DATA";

        /// <summary>
        /// _ENDTYPE plus a newline ends each table name, with its JSON right after it; TYPE_ starts
        /// a name in multi-table responses.
        /// </summary>
        private const string TypeEnd = "_ENDTYPE\n";
        private const string TypeStart = "TYPE_";

        public Spreadsheet(SpreadsheetConnection connection)
        {
            _connection = connection;
        }
        
        private void Log(string log)
        {
            Debug.Log(log);
        }

        /// <summary>
        /// Two headers give num=2, field0 and field1.
        /// </summary>
        public IEnumerator AddSheet(string[] headers, string tableTypeName)
        {
            var form = new Dictionary<string, string>();
            form.Add("action", "createObject");
            form.Add("type", tableTypeName);
            form.Add("num", headers.Length.ToString());
            for (var i = 0; i < headers.Length; i++)
            {
                form.Add("field" + i, headers[i]);
            }

            yield return _connection.Create(form, Log);
        }

        /// <summary>
        /// Differs from GetTableMapped only in the action value; onComplete gets just the JSON
        /// after the end marker, and is not called when the request fails.
        /// </summary>
        public IEnumerator GetTable(string name, System.Action<string> onComplete)
        {
            yield return _connection.Create(new Dictionary<string, string>
            {
                { "action", "getTable" }, 
                { "type", name }
            }, x => { UnpackTable(x, onComplete); });
        }
        
        public IEnumerator GetTableMapped(string name, System.Action<string> onComplete)
        {
            yield return _connection.Create(new Dictionary<string, string>
            {
                { "action", "GetTableMapped" }, 
                { "type", name }
            }, x => { UnpackTable(x, onComplete); });
        }

        public IEnumerator GetAllSheets()
        {
            var form = new Dictionary<string, string>();
            form.Add("action", "getAllTables");

            yield return _connection.Create(form, UnpackTables);
        }

        /// <summary>
        /// Keys are added to the caller's dictionary in place, so Dictionary.Add throws if it
        /// already holds type, action or isJson, including when the same dictionary is reused for a
        /// second call.
        /// </summary>
        public IEnumerator AddRow(string typeName, Dictionary<string, string> fields)
        {
            fields.Add("type", typeName);
            fields.Add("action", "createObject");
            fields.Add("isJson", "false");

            yield return _connection.Create(fields,  Log);
        }

        /// <summary>
        /// The value is keyed by the field name itself and search names that field, so a field
        /// called action, type or search makes Add throw.
        /// </summary>
        public IEnumerator GetRowByField(string objTypeName, string searchFieldName, string searchValue)
        {
            var form = new Dictionary<string, string>();
            form.Add("action", "GetObjects");
            form.Add("type", objTypeName);
            form.Add(searchFieldName, searchValue);
            form.Add("search", searchFieldName);

            yield return _connection.Create(form, UnpackObject);
        }

        public IEnumerator UpdateRows(string name, string searchFieldName, string searchValue, string fieldNameToUpdate,
            string updateValue)
        {
            var form = new Dictionary<string, string>();
            form.Add("action", "updateObjects");
            form.Add("type", name);
            form.Add("searchField", searchFieldName);
            form.Add("searchValue", searchValue);
            form.Add("updtField", fieldNameToUpdate);
            form.Add("updtValue", updateValue);

            yield return _connection.Create(form,  Log);
        }

        public IEnumerator DeleteRows(string objTypeName, string searchFieldName, string searchValue)
        {
            var form = new Dictionary<string, string>();
            form.Add("action", "deleteObjects");
            form.Add("type", objTypeName);
            form.Add(searchFieldName, searchValue);
            form.Add("search", searchFieldName);

            yield return _connection.Create(form,  Log);
        }

        /// <summary>
        /// Skips the tag and one character, splits on TYPE_ and drops empty pieces, such as the one
        /// before a leading marker; each piece gives a name before the end marker and JSON after
        /// it, and a piece without the marker makes json[1] throw.
        /// </summary>
        private void UnpackTables(string response)
        {
            var typeNames = new List<string>();
            var jsons = new List<string> {Capacity = 128};
            var data = response.Substring(MsgTblsData.Length + 1);
            var types = data.Split(new[] {TypeStart}, StringSplitOptions.None);
            var splitter = new[] {TypeEnd};

            for (var i = 0; i < types.Length; i++)
            {
                if (types[i] == string.Empty)
                {
                    continue;
                }

                var json = types[i].Split(splitter, StringSplitOptions.None);
                typeNames.Add(json[0]);
                jsons.Add(json[1]);
            }
        }

        /// <summary>
        /// For TBL_DATA, one character, then name, end marker and JSON, data starts at index 9; the
        /// name goes to rows and the JSON to onComplete. Without the end marker IndexOf gives -1
        /// and Substring throws.
        /// </summary>
        private void UnpackTable(string response, Action<string> onComplete = null)
        {
            List<string> rows = new List<string>();
            List<string> jsons = new List<string>();
            
            Debug.Log(response);
            
            var data = response.Substring(MsgTblData.Length + 1);
            rows.Add(data.Substring(0, data.IndexOf(TypeEnd)));
            jsons.Add(data.Substring(data.IndexOf(TypeEnd) + TypeEnd.Length));
            
            onComplete?.Invoke(jsons[0]);
        }
        /// <summary>
        /// Same split as UnpackTable, after the OBJ_DATA tag.
        /// </summary>
        private void UnpackObject(string response)
        {
           List<string> rows = new List<string>();
            List<string> jsons = new List<string>();
            var data = response.Substring(MsgObjData.Length + 1);
            rows.Add(data.Substring(0, data.IndexOf(TypeEnd)));
            jsons.Add(data.Substring(data.IndexOf(TypeEnd) + TypeEnd.Length));
        }
    }
}
