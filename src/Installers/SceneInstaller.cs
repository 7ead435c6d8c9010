/*
 * Registers the scene's services. Plain classes are created by the container, and views and
 * managers are taken from existing scene objects, including inactive ones. GameMode is built at
 * install time through NonLazy rather than on first use.
 */
using Data.Accords;
using Helpers;
using Managers;
using Panels;
using UnityEngine;
using Zenject;

namespace Installers
{
    public class SceneInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<GuitarSound>().AsSingle();
            Container.Bind<ResourseLoader>().AsSingle();

            Container.Bind<AccordsOpenData>().AsSingle();
            Container.Bind<AccordPanelView>().FromComponentInHierarchy(true).AsSingle();

            Container.Bind<MenuToModeChanger>().FromComponentInHierarchy(true).AsSingle();
            Container.Bind<LibraryButton>().FromComponentInHierarchy(true).AsSingle();
            Container.Bind<LibraryManager>().FromComponentInHierarchy(true).AsSingle();

            Container.Bind<AccordOpenManager>().AsSingle();

            Container.Bind<GameMode>().AsSingle().NonLazy();
        }
    }
}
