/*
 * Sets a sibling TextMesh's text from the string that a required TextLocalization passes back,
 * after applying the case chosen in the inspector.
 */
using System;
using UnityEngine;

namespace Acme.Localization.Components
{
    [RequireComponent(typeof(TextMesh))]
    [RequireComponent(typeof(TextLocalization))]
    public sealed class TextMeshLocalization : MonoBehaviour
    {
        [SerializeField] private Acme.Localization.Enums.TextCase _case;

        private TextMesh _label;

        private void OnEnable()
        {
            this._label = this.GetComponent<TextMesh>();
            this.GetComponent<TextLocalization>().Listen(Refresh);
        }

        private void Refresh(string value)
        {
            // Unity's overloaded == is true for a destroyed component, so a callback that arrives
            // after destruction returns here instead of touching a dead label.
            if (this == null || gameObject == null || this._label == null)
            {
                return;
            }

            this._label.text = this._case == Enums.TextCase.Default ? value
                : this._case == Enums.TextCase.Upper ? value.ToUpperInvariant() : value.ToLowerInvariant();
        }
    }
}
