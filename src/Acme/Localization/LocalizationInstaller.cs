/*
 * Wires the localization module into Zenject. It installs a SignalBus, declares the
 * language-change signal, and binds the serialized data, its Languages array and the language
 * groups as instances. It then binds the provider, detector and manager as singletons under their
 * interfaces.
 */
using Acme.Localization.Controllers;
using Acme.Localization.Signals;
using UnityEngine;
using Zenject;

namespace Acme.Localization
{
    public class LocalizationInstaller : MonoInstaller
    {
        [SerializeField]
        private PlainLocalizationData _data = default;
        [SerializeField]
        private LanguageGroups _groups = default;

        public override void InstallBindings()
        {
            SignalBusInstaller.Install(Container);

            Container.DeclareSignal<LocalizationSignal.OnLanguageChanged>();

            Container.BindInstance(_data);
            Container.BindInstance(_data.Languages);
            Container.BindInstance(_groups);

            Container.BindInterfacesAndSelfTo<PlainLocalizationProvider>().AsSingle();
            Container.BindInterfacesAndSelfTo<LanguageDetector>().AsSingle();
            Container.BindInterfacesAndSelfTo<LocalizationManager>().AsSingle();
        }
    }
}
