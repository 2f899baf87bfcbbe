using System;
using UnityEngine;

/// <summary>
/// Raises OnSwipe when the mouse button is released after a mostly sideways drag of at least
/// minDistanceForSwipe pixels.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public float minDistanceForSwipe = 20f;
    private Vector3 downPosition;

    public static event Action<SwipeData> OnSwipe = delegate { };

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            downPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            float x = Input.mousePosition.x - downPosition.x;
            float y = Input.mousePosition.y - downPosition.y;
            if (Mathf.Abs(x) >= minDistanceForSwipe && Mathf.Abs(x) > Mathf.Abs(y))
            {
                OnSwipe(new SwipeData { Direction = x > 0 ? SwipeDirection.Right : SwipeDirection.Left });
            }
        }
    }
}

public struct SwipeData
{
    public SwipeDirection Direction;
}

public enum SwipeDirection
{
    Left,
    Right
}
