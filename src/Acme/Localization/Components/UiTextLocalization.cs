/*
 * Sets a legacy UI Text from localized strings. Awake caches both components and registers Refresh
 * once. Refresh then writes the cased text defensively: it ignores null or empty strings,
 * re-fetches a lost label, and logs errors rather than throwing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Acme.Localization.Components
{
    [RequireComponent(typeof(Text), typeof(TextLocalization))]
    public sealed class UiTextLocalization : MonoBehaviour
    {
        [SerializeField] private Acme.Localization.Enums.TextCase _case;

        private Text _label;

        private TextLocalization _localization;

        private void Awake()
        {
            this._label = this.GetComponent<Text>();
            this._localization = this.GetComponent<TextLocalization>();
            this._localization.Listen(Refresh);
        }

        public void Refresh(string value)
        {
            // Returns early if this component, its object or either required sibling is gone,
            // since destroyed objects compare equal to null.
            if (this == null || gameObject == null || GetComponent<Text>() == null || GetComponent<TextLocalization>() == null)
            {
                return;
            }

            try
            {
                // A null or empty value leaves the previous text in place.
                if (String.IsNullOrEmpty(value)) return;

                if (this._label == null)
                {
                    this._label = this.GetComponent<Text>();
                }

                if (this._label == null)
                {
                    Debug.LogError("[UiTextLocalization] Refresh Label is null");
                    return;
                }

                this._label.text = this._case == Enums.TextCase.Default ? value
                    : this._case == Enums.TextCase.Upper ? value.ToUpperInvariant() : value.ToLowerInvariant();
            }
            catch (Exception e)
            {
                // Logs twice: the first entry carries the exception message, the second the
                // GameObject name for finding the failing label.
                Debug.LogErrorFormat("[{0}] can't Refresh({1})\n\n{2}", base.GetType(), value, e.Message);
                Debug.LogErrorFormat("[{0}] can't Refresh({1}) in object {2}", base.GetType(), value, base.name);
            }

        }

    }

}
