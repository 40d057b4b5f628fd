using System.Runtime.CompilerServices;
using UnityEngine;

public static class RectTransformExtensions
{
    /// <summary>
    /// Changing the pivot moves the rect. Restoring the saved world position keeps it in place on
    /// screen.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static void ChangePivot(this RectTransform rectTransform, Vector2 pivot, bool keepPosition = true)
    {
        Vector3 position = rectTransform.position;
        rectTransform.pivot = pivot;
        if (keepPosition) rectTransform.position = position;
    }
    /// <summary>
    /// Needs Camera.main. The result is a world position on the canvas, found through the canvas's
    /// worldCamera.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static Vector3 WorldToUISpace(Canvas parentCanvas, Vector3 worldPos)
    {
        //Convert the world for screen point so that it can be used with ScreenPointToLocalPointInRectangle function
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 movePos;

        //Convert the screenpoint to ui rectangle local point
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, screenPos, parentCanvas.worldCamera, out movePos);
        //Convert the local point to world point
        return parentCanvas.transform.TransformPoint(movePos);
    }
}
