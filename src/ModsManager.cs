/*
 * Hides its own GameObject as soon as it starts and records that in a private flag.
 */
using Helpers;
using UnityEngine;
using Zenject;

public class ModsManager : MonoBehaviour
{
    [Inject] private GameMode _gameMode;
    
    private bool _disable;
    
    private void Start()
    {
        gameObject.SetActive(false);
        _disable = true;
    }
}
