/*
 * Each test runs the app through Start with a script of semicolon-separated steps (wait, click,
 * enter, exit, call a member on a named object, show a dump of the object tree) and then checks
 * the text that comes back. Order checks go through At, so a line that is missing fails the test
 * by name. Several tests call Start two or three times in a row to see that saved choices reach
 * the next run. Start also takes a system locale or offline: true.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The app's screens, run from the start (example/) as a user would, reading what it printed
    /// and showed.
    /// </summary>
    public class AppTests : World
    {
        /// <summary>
        /// Menu waits 3 before anything else; Chords adds a click on the menu's Chords button and a
        /// wait of 0.5.
        /// </summary>
        private const string Menu = "wait 3; ";
        private const string Chords = Menu + "click Canvas/Menu/Chords; wait 0.5; ";
        private const string Bar = "Canvas/ChordMode/Right/QuickBar";
        private const string Strings = "Canvas/ChordMode/Right/Strings/";
        private const string List = "Canvas/ChordMode/Right/ChordList/";

        /// <summary>
        /// Asserting here stops a missing text from giving -1, which would let a check like At(a)
        /// &lt; At(b) pass on its own.
        /// </summary>
        private static int At(string output, string text)
        {
            int index = output.IndexOf(text, StringComparison.Ordinal);
            Assert.True(index >= 0, "missing: " + text);
            return index;
        }

        [Fact]
        public void LoadingPoolsTheSamplesThenOpensTheMenu()
        {
            var output = Start("show; show Canvas");
            Assert.Contains("[1] Progress slider=0", output);
            // The newline keeps AAAA1 from matching the start of AAAA10 and later lines, so the
            // pool must print before the first sample loads.
            Assert.True(At(output, "makePool(6)") < At(output, "AAAA1\n"));
            Assert.True(At(output, "Interstitial: READY") < At(output, "AAAA45"));
            Assert.True(At(output, "AAAA45") < At(output, "[1] Menu"));
        }

        [Fact]
        public void MenuShowsTheInterstitialThenTheBannerAndSavesOnLeaving()
        {
            var output = Start(Menu + "show Canvas; click Canvas/Menu/Solo");
            // The interstitial comes before the banner, and the settings JSON is checked only
            // after PlayerPrefs.Reload, once Solo has left the menu.
            Assert.True(At(output, "sdk.ads.Interstitial.showAd()") < At(output, "sdk.ads.Banner.show(1, 0)"));
            Assert.Contains("sendEventJson(ad.impression.interstitial, {\"placement\":\"splash\"})", output);
            Assert.DoesNotContain("Splash", output);
            Assert.True(At(output, "[1] Menu") < At(output, "sdk.ads.Banner.hide()"));
            PlayerPrefs.Reload();
            Assert.Equal("{\"Vibrations\":false,\"Right\":true,\"Attack\":true,\"NameNote\":true}", PlayerPrefs.GetString("Settings"));
            // Hiding the menu at 1 means the banner is hidden after the interstitial and never
            // shown.
            var hidden = Start("wait 1; call Canvas/Menu GameObject.SetActive false; wait 3");
            Assert.True(At(hidden, "sdk.ads.Interstitial.showAd()") < At(hidden, "sdk.ads.Banner.hide()"));
            Assert.DoesNotContain("Banner.show", hidden);
        }

        [Fact]
        public void ModeChangeSwapsPanelsAndReportsTheTimeSpent()
        {
            var output = Start(Chords + "show Canvas; call Canvas/Menu GameObject.SetActive true; click Canvas/Menu/Solo; show Canvas");
            // The dump after opening chords starts at the first [0] Canvas and has no Menu before
            // SoloMode; the script leaves the menu twice, and the Menu lifetime event is counted
            // on exactly two lines.
            var chords = output.Substring(At(output, "[0] Canvas"));
            Assert.Contains("sendEventJson(lifetime, {\"Menu\":\"1-9\"})", output);
            Assert.Contains("sendEventJson(lifetime, {\"Accord\":\"1-9\"})", output);
            Assert.Equal(2, output.Split('\n').Count(l => l.Contains("sendEventJson(lifetime, {\"Menu\":\"1-9\"})")));
            Assert.Contains("[2] ChordMode", chords);
            Assert.DoesNotContain("[1] Menu", chords.Substring(0, chords.IndexOf("[3] SoloMode", StringComparison.Ordinal)));
            Assert.Contains("    [1] Right", output);
        }

        [Fact]
        public void ChordFingeringDecidesWhatEachStringPlays()
        {
            var output = Start(Chords + "click " + Bar + "/0; enter " + Strings + "0/0; enter " + Strings + "1/0; enter " + Strings + "5/0; "
                + "click " + Bar + "/0; enter " + Strings + "0/0");
            // A play line reads like [AndroidNativeAudio] play Android Native Audio/13.ogg at
            // 1.234s stream 7, so a split on spaces puts the last path part at index 4. Four
            // touches yield only these three files, in this order.
            var files = output.Split('\n').Where(l => l.Contains("] play ")).Select(l => l.Split(' ')[4]).ToArray();
            Assert.Equal(new[] {"Audio/13.ogg", "Audio/29.ogg", "Audio/5.ogg"}, files);
            Assert.DoesNotContain("vibrated", output);
        }

        [Fact]
        public void ChordListAddsAndRemovesChordsKeptAcrossRestarts()
        {
            var output = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; show " + List + "1; click " + List + "0; wait 0.1; show " + Bar);
            // Entry 1 is Cm with a Lock. The first run clicks entry 0, and the next run's bar
            // starts with G and has no C. A third run clicks entry 0 again, and C returns as the
            // bar's fourth chord ([3]). Removing \r lets the multi-line texts match either line
            // ending.
            Assert.Contains("[3] Name \"Cm\"", output);
            Assert.Contains("[2] Lock", output);
            var bar = Start(Chords + "show " + Bar);
            Assert.DoesNotContain("\"C\"", bar);
            Assert.Contains("[0] Chord(Clone)\n    [1] Off\n    [3] Name \"G\"", bar.Replace("\r", string.Empty));
            var again = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; click " + List + "0; wait 0.1; show " + Bar);
            Assert.Contains("[3] Chord(Clone)\n    [1] Off\n    [3] Name \"C\"", again.Replace("\r", string.Empty));
        }

        [Fact]
        public void LockedChordUnlocksThroughTheRewardedVideo()
        {
            var output = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; click " + List + "1; show Canvas/VideoADS(Clone); "
                + "call Canvas/VideoADS(Clone) VideoADS.StartADS; wait 1");
            Assert.Contains("[0] Watch \"Watch a video to unlock the chord\"", output);
            Assert.True(At(output, "sdk.ads.Video.showAd()") < At(output, "sendEventJson(ad.impression.vast, {\"accords\":\"Cm\"})"));
            var restart = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; show " + List + "1");
            Assert.DoesNotContain("Lock", restart);

            var offline = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; click " + List + "2; "
                + "call Canvas/VideoADS(Clone) VideoADS.StartADS; wait 14; show Canvas/WrongADS(Clone); wait 1; show Canvas/WrongADS(Clone)", offline: true);
            Assert.Contains("VIDEOADS PRELOAD: NoInternet", offline);
            Assert.Single(offline.Split('\n'), l => l.Contains("No video now"));
        }

        [Fact]
        public void SoloCellsPlayAndShowTheirNamesWhileTouched()
        {
            var cell = "Canvas/SoloMode/Right/Neck/0/0";
            // E1 must appear on exactly one line, in the dump taken while cell 0/0 is entered, not
            // the one after exit.
            var output = Start(Menu + "click Canvas/Menu/Solo; wait 0.1; enter " + cell + "; show " + cell + "; exit " + cell + "; show " + cell
                + "; enter Canvas/SoloMode/Right/Neck/5/12; call Canvas/SoloMode/Right/NeckSlider Slider.value 100; show Canvas/SoloMode/Right");
            Assert.Contains("play Android Native Audio/17.ogg", output);
            Assert.Contains("[0] Name \"E1\"", output);
            Assert.Single(output.Split('\n'), l => l.Contains("\"E1\""));
            Assert.Contains("play Android Native Audio/29.ogg", output);
            Assert.Contains("[0] Neck at (-100, 0, 0)", output);
        }

        [Fact]
        public void StrummingPlaysAtTheTempoStopsAndMutes()
        {
            var output = Start(Chords + "click " + Bar + "/0; click Canvas/ChordMode/RightStrum/0; wait 1.5; click Canvas/ChordMode/RightStrum/0; wait 2; "
                + "click Canvas/ChordMode/RightStrum/3");
            // Index 6 is the time with its trailing s cut, so 1.234s gives 1.234. Over the 1.5
            // before the stop click, file 13 plays twice, 1 apart; the run's first two plays are
            // 0.05 apart.
            var times = output.Split('\n').Where(l => l.Contains("play Android Native Audio/13.ogg"))
                .Select(l => float.Parse(l.Split(' ')[6].TrimEnd('s'), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(2, times.Length);
            Assert.Equal(1f, times[1] - times[0], 2);
            var first = output.Split('\n').Where(l => l.Contains("] play ")).Take(2)
                .Select(l => float.Parse(l.Split(' ')[6].TrimEnd('s'), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(0.05f, first[1] - first[0], 3);
            Assert.True(At(output, "pauseAll") < At(output, "play Android Native Audio/45.ogg"));
        }

        [Fact]
        public void SettingsChangeTheLayoutAndSurviveARestart()
        {
            var output = Start(Menu + "call Canvas/Settings GameObject.SetActive true; wait 0.1; click Canvas/Settings/choseHand; "
                + "click Canvas/Settings/attackSetting; click Canvas/Settings/vibration; click Canvas/Settings/nameNote; "
                + "call Canvas/Settings GameObject.SetActive false; call Canvas/Menu GameObject.SetActive false; call Canvas/ChordMode GameObject.SetActive true; show Canvas/ChordMode");
            // The restart proves the choices were kept: a left-neck touch prints vibrated but no
            // name, and the settings dump shows choseHand and attackSetting Off and vibration On.
            Assert.Contains("Handheld.Vibrate", output);
            Assert.Contains("  [0] Left", output);
            Assert.DoesNotContain("Strum", output);
            var restart = Start(Menu + "click Canvas/Menu/Solo; wait 0.1; enter Canvas/SoloMode/Left/Neck/0/0; show Canvas/SoloMode/Left/Neck/0/0; "
                + "call Canvas/Settings GameObject.SetActive true; wait 0.1; show Canvas/Settings");
            Assert.Contains("vibrated", restart);
            Assert.DoesNotContain("Name \"", restart);
            Assert.Contains("  [0] choseHand\n    [1] Off\n  [1] attackSetting\n    [1] Off\n  [2] vibration\n    [0] On", restart.Replace("\r", string.Empty));
        }

        [Fact]
        public void SmallerPartsDoWhatTheirCodeSays()
        {
            var output = Start(Chords + "click Canvas/ChordMode/Right/ListToggle; wait 0.1; show Canvas/ChordMode/Right/ListToggle; "
                + "click Canvas/ChordMode/Right/ListToggle; show Canvas/ChordMode/Right; "
                + "click Canvas/Library/3; call Canvas/Library LibraryManager.SetType m; show Canvas/Library/Name; click Canvas/Library/5; show Canvas/Library; "
                + "call Canvas/SoloMode GameObject.SetActive true; wait 0.1; call Canvas/SoloMode/Right/NoteNames DeleteName.Set false; "
                + "show Canvas/SoloMode/Right/Neck/0/0; show Canvas; call Canvas/SoloMode/Right/NoteNames DeleteName.Set true; show Canvas/SoloMode/Right/Neck/0/0");
            // ListToggle's child differs between the open state (Off at [1]) and the closed state
            // (On at [0]), and once the list is closed no ChordList is in the dump.
            Assert.Contains("[3] ListToggle\n  [1] Off", output.Replace("\r", string.Empty));
            Assert.Contains("  [3] ListToggle\n    [0] On\n", output.Replace("\r", string.Empty));
            Assert.DoesNotContain("ChordList", output);
            Assert.Contains("Name \"Dm\"", output);
            Assert.Contains("[0] Name \"Em\"\n  [1] Button(Clone)", output.Replace("\r", string.Empty));
            // With DeleteName.Set false, the cell's dump holds only Note(Clone), and the Canvas
            // dump comes straight after it; with true, a Name child ends the output.
            Assert.Contains("[0] Note(Clone)\n[0] Canvas", output.Replace("\r", string.Empty));
            Assert.EndsWith("[0] Note(Clone)\n  [0] Name\n", output.Replace("\r", string.Empty));
            Assert.DoesNotContain("ModsManager", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void TextsFollowTheSystemLanguageOrItsSubstitute()
        {
            var russian = Start("show; " + Menu + "show Canvas/Menu", "ru_RU.UTF-8");
            // The second argument sets the system locale: ru_RU and uk_UA get their own texts, and
            // de_DE gets the English ones.
            Assert.Contains("[0] Title \"Загрузка\"", russian);
            Assert.Contains("[0] Title \"Гитара\"", russian);
            Assert.Contains("[0] Label \"Аккорды\"", russian);
            var ukrainian = Start(Menu + "show Canvas/Menu", "uk_UA.UTF-8");
            Assert.Contains("[0] Label \"Соло\"", ukrainian);
            var english = Start("show; " + Menu + "show Canvas/Menu", "de_DE.UTF-8");
            Assert.Contains("[0] Title \"Loading\"", english);
            Assert.Contains("[0] Title \"Guitar\"", english);
        }
    }
}
