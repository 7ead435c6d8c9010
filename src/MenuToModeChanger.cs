/*
 * Switches from the menu to a play mode on click. It sets the injected game mode, shows the note
 * panel for Solo and the chord panel for any other mode, then hides the menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

public class MenuToModeChanger : MonoBehaviour,IPointerClickHandler
{
	[Inject] private Helpers.GameMode _gameMode;
	[SerializeField] private GameObject _noteMode;
	[SerializeField] private GameObject _menu;

	[SerializeField] private GameObject _accordMode;
	[SerializeField] private Helpers.ModeGame _mode;

	public void OnPointerClick(PointerEventData eventData)
	{
		_gameMode.ChangeMode(_mode);
		bool solo = _mode == Helpers.ModeGame.Solo;
		_accordMode.SetActive(!solo);
		_noteMode.SetActive(solo);
		_menu.SetActive(false);
	}
}
