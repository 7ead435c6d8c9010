/*
 * A ScriptableObject installer, created from the asset menu, that binds six configuration assets
 * assigned in the inspector as instances. Classes such as ResourseLoader can then inject
 * SamplesFoulder directly. Each binding uses the field's declared type.
 */
using Data.Accords;
using Data.Attacks;
using Data.Instruments;
using Data.SamplePack;
using Data.Tunes;
using UnityEngine;
using Zenject;

namespace Installers
{
    [CreateAssetMenu(fileName = "Setting Installer", menuName = "SettingInstaller", order = 51)]
    public class SettingsInstaller : ScriptableObjectInstaller<SettingsInstaller>
    {
        #region SerializeField

        [SerializeField] private SamplesFoulder _sampleSound;
        [SerializeField] private TuneSO _tuneScriptableObject;
        [SerializeField] private InstrumentPack _instrumentPack;
        [SerializeField] private AccordsPack _accordsPack;
        [SerializeField] private StartAccords _startAccords;
        [SerializeField] private AttacksData _attacksData;

        #endregion

        public override void InstallBindings()
        {
            Container.BindInstance(_tuneScriptableObject);
            Container.BindInstance(_sampleSound);
            Container.BindInstance(_instrumentPack);
            Container.BindInstance(_accordsPack);
            Container.BindInstance(_startAccords);
            Container.BindInstance(_attacksData);
        }
    }
}
