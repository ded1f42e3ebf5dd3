/*
 * Names the five pointer events, and one interface bundles all five EventSystems pointer handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
	public enum Trigger
	{
		OnPointerEnter,
		OnPointerDown,
		OnPointerClick,
		OnPointerUp,
		OnPointerExit
		
	}	

	public interface uIPointHandler : IPointerEnterHandler, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler
	{

	}
}
