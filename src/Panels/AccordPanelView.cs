/*
 * Shows every chord of the pack, sorted, as a selectable tile, marks those already on the start
 * panel, and keeps the start panel in step when a tile is pressed.
 */
using System;
using System.Collections.Generic;
using Data.Accords;
using UnityEngine;
using Zenject;

namespace Panels
{
    public class AccordPanelView : MonoBehaviour
    {
        private AccordsPack _accordPack;
        private DiContainer _diContainer;
        [SerializeField] private AccordView _accordPrefab;
        [SerializeField] private StartAccordsPanel _startAccord;
        private Action<AccordView> _action;

        [Inject]
        private void Initialize(AccordsPack accordsPack, DiContainer diContainer)
        {
            _accordPack = accordsPack;
            _diContainer = diContainer;
        }

        private void Start()
        {
            // The start panel fills its list in its own Awake, which runs before this Start when
            // both are active at scene load, so the marks reflect the saved selection.
            List<AccordData> accords = _accordPack.GetSorted();
            List<AccordView> chosenAccords = _startAccord.GetAccordViews();
            foreach (AccordData accorde in accords)
            {
                AccordView accordView = Instantiate(_accordPrefab, transform);
                string nameAccord = accorde.Name;
                accordView.InitiliazeStartAccord(nameAccord,Press);
                bool clamping = chosenAccords.Exists(x => x.Name == nameAccord);
                accordView.SetAccord(clamping);
                _diContainer.Inject(accordView);

            }
            
        }

        private void Press(AccordView accord)
        {
            bool clamping = accord.Clamping;
            if (clamping)
            {
                _startAccord.DeleteAccord(accord.Name);
                
            }
            else
            {
                // AddAccord refuses once the start panel holds six chords; returning here leaves
                // the tile off so its look matches the panel.
                bool has = _startAccord.AddAccord(accord.Name);
                if (!has)
                {
                    return;
                }
                
            }
            
            accord.Toogle();
        }
    }

    
}
