/*
 * Shows the left or right hand layout for the solo and chord views, following
 * SettingManager.Right. It shows both attack objects whenever SettingManager.Attack is set,
 * whatever the hand.
 */
using UnityEngine;

public class PrefabSettings : MonoBehaviour
{
   [SerializeField] private GameObject _leftSolo;
   [SerializeField] private GameObject _rightSolo;
   [SerializeField] private GameObject _leftAccord;
   [SerializeField] private GameObject _rightAccord;
   [SerializeField] private GameObject _leftAttack;
   [SerializeField] private GameObject _rightAttack;

   public void SetSettings()
   {
      if (SettingManager.Right)
      {
         _leftSolo.SetActive(false);
         _leftAccord.SetActive(false);

         _rightAccord.SetActive(true);
         _rightSolo.SetActive(true);
      }
      else
      {
         _leftSolo.SetActive(true);
         _leftAccord.SetActive(true);

         _rightAccord.SetActive(false);
         _rightSolo.SetActive(false);
      }

      // The attack objects are not tied to the hand choice; both follow the same flag.
      _leftAttack.SetActive(SettingManager.Attack);
      _rightAttack.SetActive(SettingManager.Attack);
   }
}
