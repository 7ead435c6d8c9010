/*
 * Builds in code everything the player would otherwise load. That covers ScriptableObject assets
 * filled from JSON files in an assets folder, a ProjectContext with its installers and panel
 * prefabs, and builders for scene 0 (Loading) and scene 1 (MainScene). Boot runs the context
 * first: it loads the assets into static fields that the scene builders and prefab helpers read
 * later, then registers both scene builders with Player and loads scene 0. Private fields are
 * wired by name through Inspector.Set, and small helpers (Go, Prefab, Toggle, Label, Localized)
 * create, parent and label the GameObjects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Acme.Localization;
using Acme.Localization.Components;
using Data.Accords;
using Data.Attacks;
using Data.Instruments;
using Data.SamplePack;
using Data.Tunes;
using Helpers;
using Installers;
using Managers;
using Panels;
using TMPro;
using UiComponent;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Example
{
    /// <summary>
    /// What the Unity player loads: the assets, the project context with its prefabs, and the two
    /// scenes, built out of the project's own components with their fields wired as the scene
    /// files would.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These are assigned only in BootProjectContext and shared afterwards. For example,
        /// StringPrefab passes _accords to each note prefab.
        /// </summary>
        private static AccordsPack _accords;
        private static StartAccords _startAccords;
        private static AttacksData _attacks;
        private static InstrumentPack _instruments;
        private static TuneSO _tuner;
        private static SamplesFoulder _samples;

        /// <summary>
        /// Builds the project context once (what a boot makes before the first scene).
        /// </summary>
        public static ProjectContext BootProjectContext()
        {
            // A second call returns the existing context without reloading any asset.
            if (ProjectContext.Instance != null)
            {
                return ProjectContext.Instance;
            }
            _accords = Asset<AccordsPack>("Accords");
            _startAccords = Asset<StartAccords>("StartAccords");
            _attacks = Asset<AttacksData>("Attacks");
            _tuner = Asset<TuneSO>("Tuner");
            _instruments = Asset<InstrumentPack>("Instruments");
            // The tuner asset is loaded first so the instrument pack can hold a reference to that
            // same instance.
            _instruments._tuneSo = _tuner;
            _samples = Asset<SamplesFoulder>("SamplesFoulder");

            var go = new GameObject("ProjectContext");
            // Components added to an inactive GameObject do not get Awake until it is activated.
            // The ProjectContext therefore starts only at SetActive(true), once both installer
            // lists are filled.
            go.SetActive(false);
            var context = go.AddComponent<ProjectContext>();
            var advertise = go.AddComponent<AdvertiseZenjectInstaller>();
            // Panel prefabs for the context are created inactive (active: false).
            Inspector.Set(advertise, "_splash", Prefab<Splash>("Splash", false));
            var loader = Prefab<Loader>("Loader", false);
            Inspector.Set(loader, "_animator", loader.gameObject.AddComponent<Animator>());
            Inspector.Set(advertise, "_loader", loader);
            var video = Prefab<VideoADS>("VideoADS", false);
            Label(Go("Watch", video.transform), "Watch a video to unlock the chord");
            Inspector.Set(advertise, "_videoAds", video);
            var wrong = Prefab<WrongADS>("WrongADS", false);
            Label(Go("Message", wrong.transform), "No video now, try later");
            Inspector.Set(advertise, "_wrongAds", wrong);
            var localization = go.AddComponent<LocalizationInstaller>();
            Inspector.Set(localization, "_data", Asset<PlainLocalizationData>("Localization"));
            Inspector.Set(localization, "_groups", Asset<LanguageGroups>("LanguageGroups"));
            // This installer is created empty in memory rather than read from JSON, so its fields
            // come only from the Set calls below.
            var settings = ScriptableObject.CreateInstance<SettingsInstaller>();
            Inspector.Set(settings, "_sampleSound", _samples);
            Inspector.Set(settings, "_tuneScriptableObject", _tuner);
            Inspector.Set(settings, "_instrumentPack", _instruments);
            Inspector.Set(settings, "_accordsPack", _accords);
            Inspector.Set(settings, "_startAccords", _startAccords);
            Inspector.Set(settings, "_attacksData", _attacks);
            // MonoInstallers and ScriptableObject installers go into separate lists of the
            // context.
            context.Installers.AddRange(new MonoInstaller[] {advertise, localization});
            context.ScriptableObjectInstallers.Add(settings);
            go.SetActive(true);
            return context;
        }

        /// <summary>
        /// The project context, then scene 0.
        /// </summary>
        public static void Boot()
        {
            // The context must exist before any scene is built. Both scenes are registered before
            // LoadScene(0), so index 0 resolves to Loading.
            BootProjectContext();
            Player.RegisterScene(0, Loading);
            Player.RegisterScene(1, MainScene);
            Player.LoadScene(0);
        }

        public static string AssetsFolder()
        {
            // The working directory is searched first, then the app's base directory. Each one is
            // walked up to its file-system root, and the first folder holding assets/Accords.json
            // wins. The search runs again on every Asset call.
            foreach (var start in new[] {Directory.GetCurrentDirectory(), AppContext.BaseDirectory})
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "assets", "Accords.json")))
                    {
                        return Path.Combine(dir.FullName, "assets");
                    }
                }
            }
            throw new DirectoryNotFoundException("assets/ not found");
        }

        public static T Asset<T>(string name) where T : ScriptableObject
        {
            // FromJsonOverwrite fills only the serialized fields present in the JSON; any field
            // missing from the file keeps the value CreateInstance gave it.
            var asset = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AssetsFolder(), name + ".json")), asset);
            asset.name = name;
            return asset;
        }

        private static void Loading()
        {
            var context = Go("SceneContext").AddComponent<SceneContext>();
            // The loading scene's context gets a single installer, which sits on the context's own
            // GameObject.
            context.Installers.Add(context.gameObject.AddComponent<ScreenInstaller>());
            var canvas = Canvas();
            var title = Go("Title", canvas);
            title.AddComponent<TextMeshPro>();
            title.AddComponent<TextProLocalization>();
            Localized(title, "loading.title");
            var slider = Go("Progress", canvas).AddComponent<Slider>();
            slider.maxValue = 45;
            Inspector.Set(Go("GameLoader", canvas).AddComponent<GameLoader>(), "_slider", slider);
        }

        private static void MainScene()
        {
            var context = Go("SceneContext").AddComponent<SceneContext>();
            context.Installers.Add(context.gameObject.AddComponent<SceneInstaller>());
            context.Installers.Add(context.gameObject.AddComponent<BannerInstaller>());
            context.Installers.Add(context.gameObject.AddComponent<SettingInstaller>());
            var canvas = Canvas();
            var prefabSettings = Go("PrefabSettings", canvas).AddComponent<PrefabSettings>();

            var menu = Go("Menu", canvas);
            Inspector.Set(menu.AddComponent<ShowBanner>(), "_prefabSettings", prefabSettings);
            var menuTitle = Go("Title", menu.transform);
            menuTitle.AddComponent<TextMesh>();
            Localized(menuTitle, "menu.title");
            menuTitle.AddComponent<TextMeshLocalization>();
            // Both mode panels start hidden. Every menu button below gets references to both
            // panels, the menu itself and its own mode.
            var chordMode = Go("ChordMode", canvas, false);
            var soloMode = Go("SoloMode", canvas, false);
            foreach (var mode in new[] {ModeGame.Accord, ModeGame.Solo})
            {
                // Accord mode gets a button named "Chords", so its path is Canvas/Menu/Chords. The
                // label is created with null text and filled by localization.
                var button = Go(mode == ModeGame.Solo ? "Solo" : "Chords", menu.transform);
                var changer = button.AddComponent<MenuToModeChanger>();
                Inspector.Set(changer, "_noteMode", soloMode);
                Inspector.Set(changer, "_menu", menu);
                Inspector.Set(changer, "_accordMode", chordMode);
                Inspector.Set(changer, "_mode", mode);
                var label = Label(Go("Label", button.transform), null);
                Localized(label.gameObject, mode == ModeGame.Solo ? "menu.solo" : "menu.chords");
                label.gameObject.AddComponent<UiTextLocalization>();
            }

            // Keys run "_leftAccord" through "_rightSolo" and are set on PrefabSettings as field
            // names, so they must match its private fields exactly. Left is built before right, so
            // under ChordMode the children are Left (0), LeftStrum (1), Right (2), RightStrum (3),
            // and under SoloMode they are Left (0) and Right (1).
            var layouts = new Dictionary<string, GameObject>();
            foreach (var right in new[] {false, true})
            {
                Hand(right, chordMode.transform, soloMode.transform, layouts);
            }
            foreach (var pair in layouts)
            {
                Inspector.Set(prefabSettings, pair.Key, pair.Value);
            }

            var settings = Go("Settings", canvas, false);
            var views = settings.AddComponent<SettingsManagerViews>();
            foreach (var field in new[] {"_choseHand", "_attackSetting", "_vibration", "_nameNote"})
            {
                // Child names drop the leading underscore, for example "vibration". Toggle creates
                // On before Off, so GetChild(0) below is the On image.
                var view = Toggle<SettingView>(Go(field.Substring(1), settings.transform), "_accordImageOn", "_accordImageOff");
                Inspector.Set(views, field, view);
                if (field == "_vibration")
                {
                    view.transform.GetChild(0).gameObject.AddComponent<VibroOn>();
                }
            }
            Inspector.Set(views, "_languageButton", Go("Language", settings.transform).AddComponent<SimpleClick>());
            Inspector.Set(views, "_prefabSettings", prefabSettings);

            var library = Go("Library", canvas);
            var libraryManager = library.AddComponent<LibraryManager>();
            Inspector.Set(libraryManager, "_text", Label(Go("Name", library.transform), null));
            var libraryButton = Prefab<LibraryButton>("Button");
            // LibraryButton exposes its name and logo as settable members, so they are assigned
            // directly instead of through Inspector.Set.
            libraryButton.Name = Label(Go("Name", libraryButton.transform), null);
            libraryButton.Logo = Go("Logo", libraryButton.transform).AddComponent<Image>();
            Inspector.Set(libraryManager, "_buttonPrefab", libraryButton);
            Go("ModsManager", canvas).AddComponent<ModsManager>();
            Go("Audio", canvas).AddComponent<AudioSource>();
        }

        /// <summary>
        /// One hand's layouts: chords (strings, quick bar, list toggle, chord list), strumming,
        /// and solo (note cells on a neck moved by its slider).
        /// </summary>
        private static void Hand(bool right, Transform chordMode, Transform soloMode, Dictionary<string, GameObject> layouts)
        {
            string side = right ? "Right" : "Left";
            var chords = Go(side, chordMode, false);
            var strings = Go("Strings", chords.transform).AddComponent<InstrumentManager>();
            // Each hand gets its own string prefab; only the solo neck below gets the solo kind.
            Inspector.Set(strings, "_accordstrunaManager", StringPrefab<AccordStrunaManager>("String", right));
            Inspector.Set(strings, "_sprites", Sprites());
            var quickBar = Go("QuickBar", chords.transform).AddComponent<StartAccordsPanel>();
            Inspector.Set(quickBar, "_instrumentManager", strings);
            // One chord prefab is shared by the quick bar and the chord list of that hand.
            var chordPrefab = ChordPrefab();
            Inspector.Set(quickBar, "_accordView", chordPrefab);
            var list = Go("ChordList", chords.transform, false);
            var listView = list.AddComponent<AccordPanelView>();
            Inspector.Set(listView, "_accordPrefab", chordPrefab);
            Inspector.Set(listView, "_startAccord", quickBar);
            var toggle = Toggle<OpenAccordPanel>(Go("ListToggle", chords.transform), "_on", "_off");
            // Toggle leaves On hidden and Off shown. These two lines flip that so the visible
            // image matches _isOn being true.
            toggle.transform.GetChild(0).gameObject.SetActive(true);
            toggle.transform.GetChild(1).gameObject.SetActive(false);
            Inspector.Set(toggle, "_accordPanel", list);
            Inspector.Set(toggle, "_isOn", true);

            var strum = Go(side + "Strum", chordMode, false);
            var attacks = strum.AddComponent<AttackStrunsManager>();
            Inspector.Set(attacks, "_instrumentManager", strings);
            var attackViews = new List<AttackView>();
            // Each pattern view gets its index (0 to 3) and a reference back to the manager. The
            // filled list is set on the manager only after all four exist.
            for (int i = 0; i < 4; i++)
            {
                var view = Toggle<AttackView>(Go("Pattern" + i, strum.transform), "_accordImageOn", "_accordImageOff");
                Inspector.Set(view, "_attackStruns", attacks);
                Inspector.Set(view, "_index", i);
                attackViews.Add(view);
            }
            Inspector.Set(attacks, "_attackViews", attackViews);

            var solo = Go(side, soloMode, false);
            var neck = Go("Neck", solo.transform);
            var soloStrings = neck.AddComponent<InstrumentManager>();
            Inspector.Set(soloStrings, "_soloStrunaManager", StringPrefab<SoloStrunaManager>("SoloString", right));
            Inspector.Set(soloStrings, "_sprites", Sprites());
            var slider = Go("NeckSlider", solo.transform).AddComponent<Slider>();
            var sliderController = neck.AddComponent<SliderController>();
            Inspector.Set(sliderController, "_slider", slider);
            // The controller's flag is the opposite of right, so the right hand stores false.
            Inspector.Set(sliderController, "_leftHand", !right);
            Go("NoteNames", solo.transform).AddComponent<DeleteName>();

            // For example, the right hand stores its chord layout under "_rightAccord".
            string key = right ? "_right" : "_left";
            layouts[key + "Accord"] = chords;
            layouts[key + "Attack"] = strum;
            layouts[key + "Solo"] = solo;
        }

        private static T StringPrefab<T>(string name, bool right) where T : Component
        {
            var prefab = Prefab<T>(name);
            prefab.gameObject.AddComponent<Image>();
            var animator = prefab.gameObject.AddComponent<Animator>();
            // Both kinds of prefab get an Image and an Animator, but only the chord string has the
            // Animator wired to a field.
            if (prefab is AccordStrunaManager strunaManager)
            {
                Inspector.Set(strunaManager, "_animator", animator);
                strunaManager.AccordTap = Prefab<AccordTap>("Tap");
            }
            if (prefab is SoloStrunaManager soloManager)
            {
                Inspector.Set(soloManager, "_noteCount", 12);
                Inspector.Set(soloManager, "_leftHand", !right);
                var note = Prefab<NoteTap>("Note");
                var label = Label(Go("Name", note.transform), null);
                // The note name is tagged and made fully transparent, so Program.Show leaves it
                // out until something changes its colour.
                label.tag = "NoteName";
                label.color = Color.clear;
                Inspector.Set(note, "_nameNote", label);
                Inspector.Set(note, "_accordsPack", _accords);
                Inspector.Set(note, "_animator", note.gameObject.AddComponent<Animator>());
                soloManager.NoteTap = note;
            }
            return prefab;
        }

        private static AccordView ChordPrefab()
        {
            // The prefab already has an AccordView, and Toggle reuses it instead of adding a
            // second one.
            var chord = Toggle<AccordView>(Prefab<AccordView>("Chord").gameObject, "_accordImageOn", "_accordImageOff");
            chord._lockImage = Go("Lock", chord.transform).AddComponent<Image>();
            Inspector.Set(chord, "_text", Label(Go("Name", chord.transform), null));
            return chord;
        }

        private static List<Sprite> Sprites()
        {
            var sprites = new List<Sprite>();
            for (int i = 0; i < 6; i++)
            {
                sprites.Add(new Sprite {name = "string" + i});
            }
            return sprites;
        }

        /// <summary>
        /// A component with its "On" and "Off" image children wired to the two fields, showing off.
        /// </summary>
        private static T Toggle<T>(GameObject go, string on, string off) where T : Component
        {
            // On is created inactive as child 0 and Off active as child 1, so a fresh toggle shows
            // its off image.
            var component = go.GetComponent<T>() ?? go.AddComponent<T>();
            Inspector.Set(component, on, Go("On", go.transform, false).AddComponent<Image>());
            Inspector.Set(component, off, Go("Off", go.transform).AddComponent<Image>());
            return component;
        }

        /// <summary>
        /// A prefab asset; the project context's panels are made inactive, the scene's active.
        /// </summary>
        private static T Prefab<T>(string name, bool active = true) where T : Component
        {
            // Prefab objects have no parent and are handed to Player.MakeAsset before their
            // component is added.
            var go = Go(name, null, active);
            Player.MakeAsset(go);
            return go.AddComponent<T>();
        }

        private static Transform Canvas()
        {
            var canvas = Go("Canvas");
            canvas.AddComponent<Canvas>();
            return canvas.transform;
        }

        private static void Localized(GameObject go, string key)
        {
            // The key and the id are set to the same string.
            var localization = go.AddComponent<TextLocalization>();
            Inspector.Set(localization, "_key", key);
            Inspector.Set(localization, "_id", key);
        }

        private static Text Label(GameObject go, string text)
        {
            var label = go.AddComponent<Text>();
            label.text = text;
            return label;
        }

        private static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            if (parent != null)
            {
                // Passing false keeps the new object's local position, rotation and scale at their
                // defaults under the parent.
                go.transform.SetParent(parent, false);
            }
            return go;
        }
    }
}
