/*
 * Holds the user's settings in one static SettingsData, saved as JSON under the PlayerPrefs key
 * "Settings"; the four properties read and write its fields directly.
 */
using Helpers;
using ModestTree;
using UnityEngine;

public static class SettingManager
{

     
     public static SettingsData _settingsData;
     
     private static readonly string _playerKey = "Settings";

     public static bool Right
     {
          get { return _settingsData.Right; }
          set { _settingsData.Right = value; }
     }

     public static bool Attack
     {
          get { return _settingsData.Attack; }
          set { _settingsData.Attack = value; }
     }

     public static bool Vibration
     {
          get { return _settingsData.Vibrations; }
          set { _settingsData.Vibrations = value; }
     }

     public static bool NameNote
     {
          get { return   _settingsData.NameNote; }
          set { _settingsData.NameNote = value; }
     }


     public static void Load()
     {
          // A missing key and a stored empty string both give an empty string here, and both
          // produce a fresh SettingsData with its default values. Load must run before the
          // properties are read.
          string settings = PlayerPrefs.GetString(_playerKey);
          if (settings.IsEmpty())
          {
               _settingsData = new SettingsData();
               return;
          }

          _settingsData = JsonUtility.FromJson<SettingsData>(settings);
     }

     public static void Save()
     {
          string settings = JsonUtility.ToJson(_settingsData);
          PlayerPrefs.SetString(_playerKey,settings);
     }
}
