/*
 * Connects the settings toggles to the static SettingManager. Awake wires each toggle's callback.
 * Start loads the stored settings and pushes them into the toggles and into the hand and attack
 * layout. Each callback then copies its toggle's new state into SettingManager, and leaving the
 * panel saves and reapplies the layout, so changes take visible effect when it closes.
 */
using Acme.Localization.Interfaces;
using Helpers;
using UiComponent;
using UnityEngine;
using Zenject;

namespace Panels
{
    public class SettingsManagerViews:MonoBehaviour
    {
        [SerializeField] private SettingView _choseHand;
        [SerializeField] private SettingView _attackSetting;
        [SerializeField] private SettingView _vibration;
        [SerializeField] private SettingView _nameNote;

        [SerializeField] private SimpleClick _languageButton;
        [Inject] private  ILocalizationLanguage _localization;
        
        [Inject] private GameMode _gameMode;
        
        [SerializeField] private PrefabSettings _prefabSettings;
        
        
        private void Awake()
        {
            _choseHand.Initialization(ChoseHand);
            _attackSetting.Initialization(AttackMode);
            _vibration.Initialization(VibrationMode);
            _nameNote.Initialization(NamingNote);
            _languageButton.gameObject.SetActive(false);
       
        }

        private void ChangeLanguage()
        {
            _localization.NextLanguage();
        }

        private void Start()
        {
           
            SettingManager.Load();
            _prefabSettings.SetSettings();
            // SetSetting only updates the toggle's look and does not call its callback, so pushing
            // stored values here does not write them back.
            _choseHand.SetSetting(SettingManager.Right);
            _attackSetting.SetSetting(SettingManager.Attack);
            _vibration.SetSetting(SettingManager.Vibration);
            _nameNote.SetSetting(SettingManager.NameNote);
        }

        private void ChoseHand(SettingView view)
        {
            bool clamping = view.Clamping;
            SettingManager.Right = clamping;


        }
        
        private void AttackMode(SettingView view)
        {
            bool clamping = view.Clamping;
            SettingManager.Attack  = clamping;
        }
        
        private void VibrationMode(SettingView view)
        {
            bool clamping = view.Clamping;
            SettingManager.Vibration = clamping;
        }
        private void NamingNote(SettingView view)
        {
            bool clamping = view.Clamping;
            SettingManager.NameNote = clamping;
        }

        /// <summary>
        /// Runs before Start on first activation; it only changes the mode, so it does not depend
        /// on the settings being loaded.
        /// </summary>
        private void OnEnable()
        {
            _gameMode.ChangeMode(ModeGame.Settings);
        }

        private void OnDisable()
        {
                // Saving here and on quit keeps PlayerPrefs current whether the user closes the
                // panel or the app.
                SettingManager.Save();     
                _prefabSettings.SetSettings();
        }

        private void OnApplicationQuit()
        {
            SettingManager.Save();
        }

        private void OnDestroy()
        {
            _languageButton.Unlisten();
        }
    }
}
