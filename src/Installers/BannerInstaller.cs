/*
 * Binds the ShowBanner component found in the scene hierarchy, inactive objects included.
 */
using UnityEngine;
using Zenject;

namespace Installers
{
    public class BannerInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<ShowBanner>().FromComponentInHierarchy(true).AsSingle();
        }
    }
}
