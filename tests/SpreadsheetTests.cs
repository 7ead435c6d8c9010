/*
 * Runs every Spreadsheet coroutine against a local spreadsheet server on a free loopback port,
 * then checks the JSON handed to the callbacks and the lines logged. Sheet overwrites the settings
 * asset's url, password and timeout to aim at that port. Run starts routines on their own objects
 * and pumps frames until all of them finish. A wrong password, an unknown sheet and a port that
 * never answers must each leave the callback uncalled without logging an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Acme.Spreadsheets;
using Spreadsheets;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every Spreadsheet call, run as a coroutine, against the spreadsheet service.
    /// </summary>
    public class SpreadsheetTests : World
    {
        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back before the listener
            // stops.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Runs the routines side by side until all have ended.
        /// </summary>
        private static void Run(params IEnumerator[] routines)
        {
            int done = 0;
            // Yielding the routine runs it to its end first, so done counts only routines that
            // have fully finished.
            IEnumerator Then(IEnumerator routine)
            {
                yield return routine;
                done++;
            }
            foreach (var routine in routines)
            {
                // Each routine gets its own GameObject, so all of them run at once.
                new GameObject("Sheet").AddComponent<MonoBehaviour>().StartCoroutine(Then(routine));
            }
            // Fails if not every routine has finished within the limit of 10.
            Assert.True(Player.RunUntil(() => done == routines.Length, 10));
        }

        private static Spreadsheet Sheet(int port, string password, float timeout = 5)
        {
            var settings = Example.Scenes.Asset<SpreadsheetSettings>("SpreadsheetSettings");
            // The timeout is formatted with the invariant culture, so 0.5 is always written with a
            // dot, as JSON requires.
            JsonUtility.FromJsonOverwrite("{\"_url\":\"http://127.0.0.1:" + port + "/\",\"_password\":\"" + password
                + "\",\"_timeout\":" + timeout.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}", settings);
            return new Spreadsheet(new SpreadsheetConnection(settings));
        }

        [Fact]
        public void EverySpreadsheetCallWorksAgainstTheService()
        {
            int port = FreePort();
            // The server's last argument matches the password that Sheet(port, "local") sends;
            // "wrong" is answered with 403.
            var server = new SpreadsheetServer.Server(port, "guitar", "local");
            server.Start();
            var errors = new List<string>();
            // Only logged exceptions are collected, so expected error lines such as the 403 do not
            // fail the test.
            Application.LogCallback onLog = (message, trace, type) =>
            {
                if (type == LogType.Exception) errors.Add(message);
            };
            Application.logMessageReceived += onLog;
            try
            {
                var sheet = Sheet(port, "local");
                // Both sheets are created side by side in one Run.
                Run(sheet.AddSheet(new[] {"name", "fret"}, "chords"), sheet.AddSheet(new[] {"hand"}, "players"));
                Run(sheet.AddRow("players", new Dictionary<string, string> {{"hand", "left"}}));
                Run(sheet.AddRow("chords", new Dictionary<string, string> {{"name", "Am"}, {"fret", "0"}}));
                Run(sheet.AddRow("chords", new Dictionary<string, string> {{"name", "Bm"}, {"fret", "2"}}));
                string table = null, mapped = null, players = null;
                Run(sheet.GetTable("chords", json => table = json), sheet.GetTable("players", json => players = json));
                Run(sheet.GetTableMapped("chords", json => mapped = json));
                Assert.Equal("[{\"hand\":\"left\"}]", players);
                // GetTable gives the rows as an array of objects in insertion order;
                // GetTableMapped gives one object keyed by each row's name value.
                Assert.Equal("[{\"name\":\"Am\",\"fret\":\"0\"},{\"name\":\"Bm\",\"fret\":\"2\"}]", table);
                Assert.Equal("{\"Am\":{\"name\":\"Am\",\"fret\":\"0\"},\"Bm\":{\"name\":\"Bm\",\"fret\":\"2\"}}", mapped);
                // Sets fret to 7 in every row whose name is Bm, and logs OK: 1 updated.
                Run(sheet.UpdateRows("chords", "name", "Bm", "fret", "7"));
                Run(sheet.DeleteRows("chords", "name", "Am"));
                Run(sheet.GetRowByField("chords", "name", "Bm"));
                Run(sheet.GetAllSheets());
                Run(sheet.GetTable("chords", json => table = json));
                Assert.Equal("[{\"name\":\"Bm\",\"fret\":\"7\"}]", table);
                Assert.Contains("OK: 1 updated", Output);
                Assert.Contains("OK: 1 deleted", Output);
                Assert.Empty(errors);

                table = null;
                // With a wrong password the callback is not called, and the same holds for an
                // unknown sheet, so table stays null.
                Run(Sheet(port, "wrong").GetTable("chords", json => table = json));
                Run(sheet.GetTable("none", json => table = json));
                Assert.Null(table);
                Assert.Contains("HTTP/1.1 403", Output);

                // This listener never accepts or answers, so the request waits until the 0.5
                // timeout aborts it.
                var silent = new TcpListener(IPAddress.Loopback, 0);
                silent.Start();
                Run(Sheet(((IPEndPoint) silent.LocalEndpoint).Port, "local", 0.5f).GetTable("chords", json => table = json));
                silent.Stop();
                Assert.Null(table);
                Assert.Contains("Request aborted", Output);
                Assert.Empty(errors);
            }
            finally
            {
                // Unsubscribing and stopping the server still happen when an assertion fails.
                Application.logMessageReceived -= onLog;
                server.Stop();
            }
        }
    }
}
