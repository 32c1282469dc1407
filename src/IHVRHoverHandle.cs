/*
 * Unity event-system handler interface that receives a hover callback with pointer data.
 */
using UnityEngine.EventSystems;

public interface IHVRHoverHandle : IEventSystemHandler
{
    void OnHvrPointerHover(PointerEventData eventData);
}
