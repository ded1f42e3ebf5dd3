/*
 * Clicking this UI element reloads the currently loaded scene asynchronously.
 */
using UnityEngine.EventSystems;
using UnityEngine;


public class LevelReset : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData data)
    {
        Application.LoadLevelAsync(Application.loadedLevelName);
    }



    private void Update()
    {
    }
}
