/*
 * Clickable list entry that shows a chord name. It stores the callback handed in by
 * InitiliazeAccord and passes itself to that callback on every click. OffAttack, OnAttack and
 * Toogle change a private flag that also sets the Logo object's active state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LibraryButton : MonoBehaviour,IPointerClickHandler
{
    [SerializeField] public Text Name;
    [SerializeField] public Image Logo;


    private System.Action<LibraryButton> _onClick;
    
    private bool _clamping;

    public void InitiliazeAccord(string accord, System.Action<LibraryButton> action)
    {
        Name.text = accord;
        _onClick = action;
    }

    /// <summary>
    /// InitiliazeAccord must run before the first click, otherwise _onClick is null and Invoke
    /// throws.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        _onClick.Invoke(this);
    }

    private bool Clamping
    {
        get => _clamping;
        set
        {
            _clamping = value;
            Logo.gameObject.SetActive(_clamping);
            Logo.gameObject.SetActive(!_clamping);
        }
    }
    
    public void OffAttack()
    {
        SetAttack(false);
    }

    public void OnAttack()
    {
        SetAttack(true);
    }

    private void SetAttack(bool on) => Clamping = on;

    /// <summary>
    /// Returns the flag after flipping it, so the caller learns the new state.
    /// </summary>
    public bool Toogle()
    {
        Clamping = !Clamping;
        return Clamping;
    }
    
}
