/*
 * A panel with no callbacks that survives scene loads, moves to the last child of the first Canvas
 * found at unit scale when shown, and is only deactivated when hidden.
 */
using UnityEngine;
using Zenject;

public class WrongADS: MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void Show()
    {

        SetParent();
        gameObject.SetActive(true);

    }

    public void Hide()
    {

        gameObject.SetActive(false);
    }

    private void SetParent()
    {
        Canvas canvas = GameObject.FindObjectOfType<Canvas>();
        gameObject.transform.SetParent(canvas.transform, false);

        transform.SetAsLastSibling(); // Setting inside the Hierarchy...
        transform.localScale = new Vector3(1F, 1F, 1F);
    }
}
