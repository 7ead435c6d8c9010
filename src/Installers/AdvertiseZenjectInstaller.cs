/*
 * Binds the advertising and analytics services as singletons under their interfaces; because of
 * NonLazy, they are created when the container starts. Also binds four UI components, each
 * instantiated from its serialized prefab the first time it is resolved.
 */
using Advertising;
using UnityEngine;
using Zenject;

namespace Installers
{
    public class AdvertiseZenjectInstaller : MonoInstaller
    {
        [SerializeField] private Splash _splash;
        [SerializeField] private VideoADS _videoAds;
        [SerializeField] private Loader _loader;
        [SerializeField] private WrongADS _wrongAds;

        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<AdvertiseManager>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<Analytics.AnalyticsController>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<FullScreenManager>().AsSingle().NonLazy();

            Container.Bind<Loader>().FromComponentInNewPrefab(_loader).AsSingle();
            Container.Bind<Splash>().FromComponentInNewPrefab(_splash).AsSingle();
            Container.Bind<VideoADS>().FromComponentInNewPrefab(_videoAds).AsSingle();
            Container.Bind<WrongADS>().FromComponentInNewPrefab(_wrongAds).AsSingle();
        }
    }
}
