/*
 * Checks the game rules against the shipped assets: chord order and note names, instrument note
 * ranges, analytics buckets for time spent in a mode, the quick chord bar, opened chords and saved
 * settings. Scene builds a child container under the project context and runs the main
 * SceneInstaller into it, so scene bindings resolve with project services available. Several tests
 * read and write PlayerPrefs keys, so their checks depend on what earlier calls saved.
 */
using System;
using System.Linq;
using System.Reflection;
using Data.Accords;
using Data.Instruments;
using Data.Tunes;
using Helpers;
using Installers;
using Managers;
using Panels;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// The rules that the chord, solo, mode and settings jobs rest on, with the shipped assets.
    /// </summary>
    public class RulesTests : World
    {
        private static AccordsPack Accords() => Example.Scenes.Asset<AccordsPack>("Accords");

        /// <summary>
        /// A scene container as the main scene's SceneInstaller makes it, under the project's.
        /// </summary>
        private static DiContainer Scene()
        {
            var container = new DiContainer(Example.Scenes.BootProjectContext().Container);
            var installer = new GameObject().AddComponent<SceneInstaller>();
            installer.Container = container;
            installer.InstallBindings();
            return container;
        }

        [Fact]
        public void ChordsSortNoteByTypeAndNotesAreNamedFromD()
        {
            var pack = Accords();
            var sorted = pack.GetSorted();
            // Each note is followed by its minor, in chromatic order starting from C.
            Assert.Equal(new[] {"C", "Cm", "C#", "C#m", "D"}, sorted.Take(5).Select(a => a.Name));
            Assert.Equal(24, sorted.Count);
            pack.Accordses.RemoveAll(a => a.Name == "Cm");
            // Removing Cm leaves a null at its slot instead of moving D up.
            Assert.Null(pack.GetSorted()[1]);
            // Note numbers count semitones: 22 is C#, 23 is D and 25 is E. A digit marks the
            // octave: 35 is 23 plus 12, so D1, and 49 is 25 plus 24, so E2.
            Assert.Equal("D", pack.GetNameNote(23));
            Assert.Equal("E", pack.GetNameNote(25));
            Assert.Equal("C#", pack.GetNameNote(22));
            Assert.Equal("D1", pack.GetNameNote(35));
            Assert.Equal("E2", pack.GetNameNote(49));
        }

        [Fact]
        public void InstrumentCountsItsNotesFromTheTune()
        {
            var instruments = Example.Scenes.Asset<InstrumentPack>("Instruments");
            instruments._tuneSo = Example.Scenes.Asset<TuneSO>("Tuner");
            Assert.Equal(25, instruments.GetFirstNote(0));
            // The count runs from the lowest string's note, 25, up to the highest, 49, plus 15
            // minus 1: 24 + 14 = 38.
            Assert.Equal(49 - 25 + 15 - 1, instruments.GetNoteCount(0));
            Assert.Equal(new[] {49, 44, 40, 35, 30, 25}, instruments.GetTune(0).Notes);
            Assert.Null(instruments.GetInstrument(1));
            // An unknown id logs the error and returns null; the Tuner asset holds no DropD tune.
            Assert.Contains("can't find instrument with id ='1'", Output);
            Assert.Null(instruments._tuneSo.GetTune(TuneType.DropD));
        }

        [Fact]
        public void GameModeReportsTheBucketOfTheModeLeft()
        {
            var container = Scene();
            container.Bind<Advertising.FullScreenManager>().AsSingle();
            Extentons.Advertising.AdvertiseTime.StartTimer();
            var mode = container.Resolve<GameMode>();
            var start = typeof(GameMode).GetField("_startTime", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each pair is the seconds spent in the mode being left and the bucket label expected
            // for it.
            var buckets = new[] {(5, "1-9"), (25, "20-29"), (45, "30-59"), (75, "1 min"), (400, "5-9 min"), (5000, "1-2 hour"), (100000, "overDofiga")};
            mode.ChangeMode(ModeGame.Menu);
            foreach (var (seconds, bucket) in buckets)
            {
                // Moving _startTime back by the seconds plus half a second puts the time inside
                // the bucket: 25.5 seconds reports "20-29".
                start.SetValue(mode, DateTime.Now.AddSeconds(-seconds - 0.5));
                mode.ChangeMode(ModeGame.Solo);
                // Leaving Menu reports the time spent in Menu.
                Assert.Contains("sendEventJson(lifetime, {\"Menu\":\"" + bucket + "\"})", Output);
                mode.ChangeMode(ModeGame.Menu);
            }
            mode.ChangeMode(ModeGame.Menu);
            // Fourteen lifetime lines in all: two for each of the seven rounds.
            Assert.Equal(buckets.Length * 2, Output.Split('\n').Count(l => l.Contains("lifetime")));
            Player.RunSeconds(6);
        }

        [Fact]
        public void QuickBarHoldsSixChordsAtMostAndSavesThem()
        {
            var container = Scene();
            var prefab = new GameObject("Chord");
            // Both objects start inactive so that the field set and the injection happen before
            // the panel's activation code runs.
            prefab.SetActive(false);
            var view = prefab.AddComponent<AccordView>();
            var panel = new GameObject("QuickBar");
            panel.SetActive(false);
            var bar = panel.AddComponent<StartAccordsPanel>();
            Inspector.Set(bar, "_accordView", view);
            container.Inject(bar);
            panel.SetActive(true);
            // On first activation, the bar saves its four default chords, each followed by a dot.
            Assert.Equal("C.G.Am.Em.", PlayerPrefs.GetString("Start.Accord"));
            Assert.True(bar.AddAccord("Cm"));
            Assert.True(bar.AddAccord("Dm"));
            // Six chords is the limit, so the seventh is refused.
            Assert.False(bar.AddAccord("E"));
            Assert.Equal(6, bar.GetAccordViews().Count);
            bar.DeleteAccord("G");
            // Deleting a chord that is not there changes nothing.
            bar.DeleteAccord("none");
            // G is removed from the middle and the remaining chords keep their order.
            Assert.Equal("C.Am.Em.Cm.Dm.", PlayerPrefs.GetString("Start.Accord"));
        }

        [Fact]
        public void OpenChordsStartFromTheStartChordsAndStaySaved()
        {
            var manager = Scene().Resolve<AccordOpenManager>();
            manager.Load();
            Assert.False(manager.IsLocked("Am"));
            Assert.True(manager.IsLocked("Cm"));
            // A name with no chord behind it, such as H, throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => manager.IsLocked("H"));
            // Nothing is stored until a chord has been opened.
            Assert.Equal(string.Empty, PlayerPrefs.GetString("openaccord"));
            manager.Change("Cm");
            // A fresh container loads the saved state, so Cm stays open.
            var again = Scene().Resolve<AccordOpenManager>();
            again.Load();
            Assert.False(again.IsLocked("Cm"));
            Assert.True(again.IsLocked("Dm"));
        }

        [Fact]
        public void SettingsStartFromDefaultsAndKeepSavedValues()
        {
            // Defaults: vibration off; Right, Attack and NameNote on.
            SettingManager.Load();
            Assert.False(SettingManager.Vibration);
            Assert.True(SettingManager.Right && SettingManager.Attack && SettingManager.NameNote);
            SettingManager.Right = false;
            SettingManager.Vibration = true;
            // Load without Save drops the unsaved changes, so Right is true again.
            SettingManager.Load();
            Assert.True(SettingManager.Right);
            SettingManager.Right = false;
            SettingManager.Vibration = true;
            SettingManager.Save();
            SettingManager.Load();
            Assert.False(SettingManager.Right);
            // Attack was never touched and keeps its default.
            Assert.True(SettingManager.Vibration && SettingManager.Attack);
        }
    }
}
