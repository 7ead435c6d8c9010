/*
 * A toggleable tile for one strum pattern. A click hands its index to the attack strings manager
 * and then calls the press callback, and the tile resets to off each time it is enabled.
 */
using System;
using Analytics;
using Data.Accords;
using Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Panels
{
    public class AttackView: MonoBehaviour,IPointerClickHandler
    {
        [SerializeField] private Image _accordImageOn;
        [SerializeField] private Image _accordImageOff;
        [SerializeField] private bool _clamping;
        
        [SerializeField] private AttackStrunsManager _attackStruns;
        [SerializeField] private int _index;
        private Action<AttackView> _press;


        /// <summary>
        /// Setting it shows either the on image or the off image, never both.
        /// </summary>
        public bool Clamping
        {
            get => _clamping;
            private set
            {
                _clamping = value;
                
                _accordImageOn.gameObject.SetActive(_clamping);
                _accordImageOff.gameObject.SetActive(!_clamping);
            }
        }

        public void InitiliazeAttack( Action<AttackView> press)
        {
          
            _press = press;
        }
        

        public void OnPointerClick(PointerEventData eventData)
        {
            _attackStruns.SetIndex(_index);
            // InitiliazeAttack must have been called first, or the callback is unset.
            _press.Invoke(this);
        }



        public void OffAttack()
        {
            SetAttack(false);
        }

        public void OnAttack()
        {
            SetAttack(true);
        }
        
        public void SetAttack(bool on)
        {
            Clamping = on;
        } 

        public bool Toogle()
        {
            Clamping = !Clamping;

            return Clamping;
        }

        /// <summary>
        /// Runs on each activation, so reopening the panel starts with the tile off.
        /// </summary>
        private void OnEnable()
        {
            Clamping = false;
        }
    }
}
