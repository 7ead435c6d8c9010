/*
 * Builds one LibraryButton per note name in the injected AccordsPack and shows a chord label made
 * of the chosen note followed by the chosen type. Clicking a button calls SetAccord with that
 * button's text. SetType refreshes the label in the same way.
 */
using Data.Accords;
using Helpers;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class LibraryManager : MonoBehaviour
{
    [SerializeField] private Text _text;
    [SerializeField] private LibraryButton _buttonPrefab;

    private AccordsPack _accordsPack;
    private string _type;
    private string _accord;

    [Inject]
    private void Initialize(AccordsPack accordsPack)
    {
        _accordsPack = accordsPack;
    }

    private void Start()
    {
        foreach (string note in _accordsPack.AccordNote)
        {
            LibraryButton button = Instantiate(_buttonPrefab, transform);
            button.InitiliazeAccord(note, x => SetAccord(x.Name.text));
        }
    }

    public void SetType(string type)
    {
        _type = type;
        ChangeName();
    }

    public void SetAccord(string accord)
    {
        _accord = accord;
        ChangeName();
    }

    private void ChangeName()
    {
        // A part that is not yet set is null and concatenates as empty, so choosing only note C
        // shows C.
        _text.text = _accord + _type;
    }
}
