/*
 * Drives a guidance mask that starts ten times larger than a target UI element scaled by 2.5, then
 * shrinks onto it. SetTarget moves the mask child onto the target, measures the target's corners
 * in the CanvasMask canvas and resets the sizes. When the game is paused, a coroutine on unscaled
 * time does a linear shrink; otherwise Update eases the size down with SmoothDamp. A
 * GuidanceEventPenetrate on the same object, if present, receives the same target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 圆形聚焦类
/// </summary>
public class BasicCircleGuidanceController : MonoBehaviour
{
    public RectTransform Target;  //聚焦目标  
    private Transform mask;
    private GuidanceEventPenetrate _eventPenetrate;


    //蒙版中心点到蒙版边缘的长宽
    private float _targetOffsetX;       //目标大小的Offset
    private float _targetOffsetY;
    private float _currentOffsetX;   //mask大小的Offset
    private float _currentOffsetY;
    private float _shrinkVelocityX;  //用于渐变蒙版
    private float _shrinkVelocityY;
    private float _shrinkVelocity;
    Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        // Treats the given point as a screen point and converts it into the canvas rectangle's
        // local space, using the canvas object's Camera component.
        Vector2 resultPos;
        var rectCn = canvas.transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectCn, world, canvas.GetComponent<Camera>(), out resultPos
        );
        return resultPos;
    }


    /// <summary>
    /// Reused buffer for GetWorldCorners, which fills bottom-left, top-left, top-right and
    /// bottom-right in that order.
    /// </summary>
    Vector3[] _corners = new Vector3[4];

    /// <summary>
    /// 设置蒙版的聚光位置
    /// </summary>
    /// <param name="timer">聚焦时间</param>
    public void SetTarget(RectTransform target, bool isPauseGame, float timer = 0.5f)
    {
        this.isPauseGame = isPauseGame;
        Target = target;
        _shrinkTime = timer;
        // Expects a child named mask and a scene object named CanvasMask; if either is missing, a
        // null reference is thrown here.
        mask = transform.Find("mask");
        mask.position = target.position;
        RectTransform rectTransform = mask.GetComponent<RectTransform>();
        _eventPenetrate = GetComponent<GuidanceEventPenetrate>();
        if (_eventPenetrate != null)
        {
            _eventPenetrate.SetTarget(Target);
        }
        Canvas canvas = GameObject.Find("CanvasMask").GetComponent<Canvas>();
        Target.GetWorldCorners(_corners);
        // Corners 0 to 3 give the width and corners 0 to 1 the height; each is scaled by 2.5 and
        // halved. A 100 by 40 target gives 125 by 50, and the shrink starts from 1250 by 500.
        _targetOffsetX = 2.5f * Vector2.Distance(WorldToCanvasPos(canvas, _corners[0]), WorldToCanvasPos(canvas, _corners[3])) / 2;
        _targetOffsetY = 2.5f * Vector2.Distance(WorldToCanvasPos(canvas, _corners[0]), WorldToCanvasPos(canvas, _corners[1])) / 2;
        _currentOffsetX = _targetOffsetX * 10;
        _currentOffsetY = _targetOffsetY * 10;
        // The mask is first sized to the target; the coroutine or Update then replaces this with
        // the larger starting size.
        rectTransform.sizeDelta = new Vector2(_targetOffsetX, _targetOffsetY);

        // Any running shrink is stopped so that two coroutines never write the size at once.
        // Without a pause no coroutine starts, and Update does the easing instead.
        if (mShrink != null)
        {
            StopCoroutine(mShrink);
        }
        if(isPauseGame)
        mShrink = StartCoroutine(StartShrink());
    }


    Coroutine mShrink;
    bool isPauseGame;

    private IEnumerator StartShrink()
    {
        var lengthX = _currentOffsetX - _targetOffsetX;
        var lengthY = _currentOffsetY - _targetOffsetY;
        // Unscaled time keeps the shrink moving when timeScale is zero; progress rises linearly
        // from 0 toward 1 over _shrinkTime seconds.
        for (float i = 0; i < _shrinkTime; i += Time.unscaledDeltaTime)
        {
            var progress = i / _shrinkTime;
            if (progress >= 1)
                progress = 1;
            var nextX = _currentOffsetX - lengthX * progress;
            var nextY = _currentOffsetY - lengthY * progress;
            var deltaSize = new Vector2(nextX, nextY);
            mask.GetComponent<RectTransform>().sizeDelta = deltaSize;
            yield return 0;
        }
        // The loop ends before progress reaches 1, so the exact target size is set afterwards.
        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(_targetOffsetX, _targetOffsetY);


    }

    float _shrinkTime = 0.5f;      //渐变的时间


    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            SetTarget(Target, false, 0.5f);
        }
        // While paused, Update leaves the size to the coroutine.
        if (isPauseGame)
        {//暂停
            return;
        }
        #region 渐变mask
        if (Target == null)
            return;
        if (mask == null)
            return;
        // SmoothDamp moves the current size toward the target on scaled time, with _shrinkTime as
        // the smoothing time; a size stops changing once the step is approximately zero.
        var sizeDeltaX = Mathf.SmoothDamp(_currentOffsetX, _targetOffsetX, ref _shrinkVelocityX, _shrinkTime);
        var sizeDeltaY = Mathf.SmoothDamp(_currentOffsetY, _targetOffsetY, ref _shrinkVelocityY, _shrinkTime);
        if (!Mathf.Approximately(sizeDeltaX, _currentOffsetX))
        {
            _currentOffsetX = sizeDeltaX;
        }
        if (!Mathf.Approximately(sizeDeltaY, _currentOffsetY))
        {
            _currentOffsetY = sizeDeltaY;
        }

        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(_currentOffsetX, _currentOffsetY);

        #endregion
    }

    /// <summary>
    /// 清除目标对象
    /// </summary>
    public void ClearTaget()
    {
        // Clearing the target stops Update from resizing the mask; the mask keeps its last size.
        Target = null;
    }
}
