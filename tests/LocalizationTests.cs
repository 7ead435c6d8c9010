/*
 * Checks the localization data assets and the code that reads them. Data and Groups build assets
 * from inline JSON. Data holds one key, menu.title, with English and Russian texts. Groups holds
 * one language group joining Ukrainian, Belarusian and Russian. The provider and detector tests
 * set LANG before anything is built, since the starting language follows it, then switch languages
 * and check what the lookups and text components return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization;
using Acme.Localization.Components;
using Acme.Localization.Controllers;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Analytics;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// The localization data classes and the providers.
    /// </summary>
    public class LocalizationTests : World
    {
        /// <summary>
        /// Languages appear in the JSON as their enum numbers.
        /// </summary>
        private const int En = (int) Language.English;
        private const int Ru = (int) Language.Russian;

        private static PlainLocalizationData Data() => Asset<PlainLocalizationData>(
            "{\"_languages\":[" + En + "," + Ru + "],\"_keys\":[{\"Name\":\"menu.title\",\"Id\":\"a1\",\"Values\":["
            + "{\"Language\":" + En + ",\"Text\":\"Guitar\"},{\"Language\":" + Ru + ",\"Text\":\"Гитара\"}]}]}");

        /// <summary>
        /// When a detector's languages lack the system language, it picks a substitute from this
        /// group.
        /// </summary>
        private static LanguageGroups Groups() => Asset<LanguageGroups>(
            "{\"_groups\":[{\"Languages\":[" + (int) Language.Ukrainian + "," + (int) Language.Belarusian + "," + Ru + "]}]}");

        [Fact]
        public void PlainDataAddsKeysWithUniqueIdsAndRefusesDuplicates()
        {
            var data = Data();
            // Adding by name generates the id and gives the key one empty value for each of the
            // data's languages.
            data.Add("menu.play");
            data.Add("menu.solo");
            var added = data.Find("menu.play");
            // Generated ids are 24 characters long and differ from key to key.
            Assert.Equal(24, added.Id.Length);
            Assert.NotEqual(added.Id, data.Find("menu.solo").Id);
            Assert.Equal(new[] {Language.English, Language.Russian}, added.Values.Select(v => v.Language));
            Assert.Equal(string.Empty, added.Get(Language.Russian));
            // Get by id returns the stored Key object; for an unknown id it throws, where FindById
            // returns null.
            Assert.Same(added, data.Get(added.Id));
            Assert.Null(data.FindById("none"));
            Assert.Throws<InvalidOperationException>(() => data.Get("none"));
            // Adding a name that already exists fails. A Key object is checked on both its name
            // and its id, and either duplicate gives ArgumentException.
            Assert.ThrowsAny<Exception>(() => data.Add("menu.play"));
            Assert.Throws<ArgumentException>(() => data.Add(new Key {Name = "menu.title", Id = "b2"}));
            Assert.Throws<ArgumentException>(() => data.Add(new Key {Name = "other", Id = "a1"}));
            data.Add(new Key {Name = "other", Id = "b2"});
            // One loaded key, two added by name and one added as an object make four.
            Assert.Equal(4, data.Keys.Count);
            data.ClearKeys();
            Assert.Empty(data.Keys);
        }

        [Fact]
        public void ObsoleteDataBuildsDomainsFindsKeysAndExportsText()
        {
            var data = Asset<LocalizationData>("{\"_languages\":[" + En + "," + Ru + "],\"_domains\":[]}");
            // AddKey splits the dotted domain path and creates any missing domains on the way, so
            // ui.menu and ui.settings share a single ui domain.
            data.AddKey("ui.menu", "play");
            data.AddKey("ui.menu", "solo");
            data.AddKey("ui.settings", "hand");
            data.AddKey("chords", "major");
            Assert.Single(data.Domains, d => d.Name == "ui");
            // A single string is split at the colon into domain path and key name; with no colon,
            // Get throws IndexOutOfRangeException.
            Assert.Equal("play", data.Get("ui.menu:play").Name);
            Assert.Equal("hand", data.Get("ui.settings", "hand").Name);
            Assert.Null(data.Get("ui.menu", "none"));
            Assert.Null(data.Find("nothing"));
            Assert.Null(data.FindById("none"));
            Assert.Null(data.FindKeyById("none"));
            // FindKeyById returns null for an unknown id but throws for an empty one.
            Assert.Throws<InvalidOperationException>(() => data.FindKeyById(string.Empty));
            Assert.Throws<IndexOutOfRangeException>(() => data.Get("no-colon"));

            var ui = data.Find("ui");
            // Path accepts the path with or without the domain's own name at the front.
            Assert.Same(ui.Domains[0], ui.Path("ui", "menu"));
            Assert.Same(ui.Domains[0], ui.Path("menu"));
            Assert.Null(ui.Path("ui", "none"));
            Assert.True(ui.Exists("hand"));
            Assert.ThrowsAny<Exception>(() => ui.Add("hand", "x", data.Languages));
            // AddPath returns an existing subdomain instead of adding a second one. For a new path
            // it creates each level and returns the deepest.
            Assert.Same(ui.Domains[1], ui.AddPath("settings"));
            Assert.Equal("deep", ui.AddPath("new", "deep").Name);

            data.Find("ui.menu").Find("play").Values[0].Text = "Play";
            data.Find("ui.menu").Find("play").Values[1].Text = "Играть";
            // Deserialize writes one line per key in insertion order: the full dotted name, then
            // [], then each language's text followed by a semicolon.
            Assert.Equal("ui.menu.play[];Play;Играть;\nui.menu.solo[];;;\nui.settings.hand[];;;\nchords.major[];;;\n", data.Deserialize());
        }

        [Fact]
        public void ProvidersLookUpKeysInTheCurrentLanguage()
        {
            // LANG is set before the installer runs, so the detector it binds starts in Russian.
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            var container = new DiContainer();
            var installer = new GameObject().AddComponent<LocalizationInstaller>();
            Inspector.Set(installer, "_data", Data());
            Inspector.Set(installer, "_groups", Groups());
            installer.Container = container;
            // The installer takes its assets from the private fields set through Inspector.
            // AnalyticsController is bound afterwards, before LocalizationManager is resolved.
            installer.InstallBindings();
            container.Bind<AnalyticsController>().AsSingle();
            var localization = container.Resolve<LocalizationManager>();

            Assert.Equal("Гитара", localization.Get("menu.title"));
            Assert.Equal("Guitar", localization.Get("menu.title", Language.English));
            // A missing key gives NO_TRANSLATE in the current language, and EXEPTION when a
            // language is named.
            Assert.Equal(LocalizationManager.NO_TRANSLATE, localization.Get("missing"));
            Assert.Equal(LocalizationManager.EXEPTION, localization.Get("missing", Language.English));

            // The provider is built outside the container but shares its language source, so it
            // also answers in Russian.
            var provider = new LocalizationProvider(Data(), container.Resolve<ILocalizationLanguage>());
            Assert.Equal("Гитара", provider.Get("menu.title"));
            Assert.Equal("Guitar", provider.Get("menu.title", Language.English));
            Assert.Equal(LocalizationManager.NO_TRANSLATE, provider.Get("missing"));

            var text = new GameObject().AddComponent<TextLocalization>();
            Inspector.Set(text, "_key", "menu");
            Inspector.Set(text, "_id", "menu.title");
            container.Inject(text);
            var heard = new List<string>();
            // Listen registers a handler that receives the text each time the language changes.
            text.Listen(heard.Add);
            var detector = container.Resolve<LanguageDetector>();
            // Russian is the last language, so NextLanguage wraps around to English.
            detector.NextLanguage();
            Assert.Equal("Guitar", heard.Last());
            UnityEngine.Object.Destroy(text.gameObject);
            // Destroy takes effect on the next frame; after that, the destroyed component hears no
            // further changes.
            Player.Frame();
            int count = heard.Count;
            detector.NextLanguage();
            Assert.Equal(count, heard.Count);
        }

        [Fact]
        public void DetectorSubstitutesAGroupLanguageAndWraps()
        {
            Environment.SetEnvironmentVariable("LANG", "uk_UA.UTF-8");
            var bus = new SignalBus();
            var container = new DiContainer();
            SignalBusInstaller.Install(container);
            container.DeclareSignal<Acme.Localization.Signals.LocalizationSignal.OnLanguageChanged>();
            int changes = 0;
            container.Resolve<SignalBus>().Subscribe<Acme.Localization.Signals.LocalizationSignal.OnLanguageChanged>(() => changes++);
            var languages = new[] {Language.English, Language.German, Language.Russian};
            // Ukrainian is not among the detector's languages, so the group substitutes Russian.
            var detector = new LanguageDetector(languages, Groups(), container.Resolve<SignalBus>());
            Assert.Equal(Language.Russian, detector.CurrentLanguage);
            detector.NextLanguage();
            Assert.Equal(Language.English, detector.CurrentLanguage);
            detector.PreviousLanguage();
            Assert.Equal(Language.Russian, detector.CurrentLanguage);
            // Three signals: the initial choice, Next and Previous each fire one.
            Assert.Equal(3, changes);

            Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
            // A language with no group match falls back to English.
            Assert.Equal(Language.English, new LanguageDetector(languages, Groups(), container.Resolve<SignalBus>()).CurrentLanguage);
            Environment.SetEnvironmentVariable("LANG", null);
            Assert.Equal(Language.English, LanguageGroups.Convert(Application.systemLanguage));
            // French belongs to no group, yet the result is German, the only language offered.
            Assert.Equal(Language.German, Groups().FindSubstitution(new[] {Language.German}, Language.French));
        }
    }
}
