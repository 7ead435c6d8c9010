/*
 * Binds the SettingsManagerViews component found in the scene, including on inactive objects.
 */
using Panels;
using UnityEngine;
using Zenject;

public class SettingInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<SettingsManagerViews>().FromComponentInHierarchy(true).AsSingle();
    }
}
