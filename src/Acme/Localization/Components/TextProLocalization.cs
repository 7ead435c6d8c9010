/*
 * Does the same for a TextMeshPro label: on enable it caches the label and passes Refresh to
 * TextLocalization.Listen as the text callback.
 */
using System;
using TMPro;
using UnityEngine;

namespace Acme.Localization.Components
{
    [RequireComponent(typeof(TextMeshPro))]
    [RequireComponent(typeof(TextLocalization))]
    public sealed class TextProLocalization : MonoBehaviour
    {
        [SerializeField] private Acme.Localization.Enums.TextCase _case;

        private TextMeshPro _label;

        private void OnEnable()
        {
            this._label = this.GetComponent<TextMeshPro>();
            this.GetComponent<TextLocalization>().Listen(Refresh);
        }

        private void Refresh(string value)
        {
            // Default keeps the text as is, Upper turns "Start" into "START", and any other case
            // lowercases it; the invariant culture keeps the result the same on every device.
            this._label.text = this._case == Enums.TextCase.Default ? value
                : this._case == Enums.TextCase.Upper ? value.ToUpperInvariant() : value.ToLowerInvariant();
        }
    }

}
