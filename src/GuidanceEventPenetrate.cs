/*
 * Guidance-mask raycast filter: with no target the mask catches every click, and with a target,
 * clicks inside the target's rectangle pass through to it.
 */
using UnityEngine;

/// <summary>
/// 引导蒙版的点击穿透：只有聚焦目标可以点击
/// </summary>
public class GuidanceEventPenetrate : MonoBehaviour, ICanvasRaycastFilter
{
    private RectTransform _target;

    public void SetTarget(RectTransform target)
    {
        _target = target;
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (_target == null)
            return true;
        return !RectTransformUtility.RectangleContainsScreenPoint(_target, sp, eventCamera);
    }
}
