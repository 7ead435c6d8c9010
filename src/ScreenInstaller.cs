/*
 * Binds the GameLoader found in the scene hierarchy, inactive objects included.
 */
using Data;
using UnityEngine;
using Zenject;

public class ScreenInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<GameLoader>().FromComponentInHierarchy(true).AsSingle();
    }
}
