/*
 * Turns horizontal swipes over the bag contents into page turns by sending Drag to the parent
 * object. A rightward swipe of DRAG_RANGE pixels sends false and a leftward one sends true.
 * Touches are tracked in Update by summing deltaPosition from Began onward, and mouse input
 * through OnMouseDown and OnMouseDrag. isSet lets each gesture send at most one Drag.
 */
using UnityEngine;

/// <summary>
/// 背包物品容器拖拽检测类
/// </summary>
public class BagPageDragContents:MonoBehaviour
{
    Vector2 totalDelta;
    Vector3 startPoint;
    bool isSet = true;

    public int DRAG_RANGE = 100;

    public int dis = 200;
    /// <summary>
    /// -9 is ~(1 &lt;&lt; 3), so the ray tests every layer except layer 3.
    /// </summary>
    int layerMask = -9;

    Camera camera = null;

    // Use this for initialization
    void Start()
    {
        camera = UISystemManager.Instance.GetComponent<UIComponentMoveManager>()._camera;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0 && !UIManager.isClickScreen)
        {
            if (camera != null)
            {
                Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                // Touches count only while the ray from the first touch hits a collider on the
                // masked layers within dis units.
                if (Physics.Raycast(ray, out hit, dis, layerMask))
                {
                    Touch touch = Input.GetTouch(0);

                    if (isSet && touch.phase == TouchPhase.Began)
                    {
                        totalDelta = Vector2.zero;
                        isSet = false;
                    }
                    else if (!isSet && touch.phase == TouchPhase.Moved)
                    {
                        totalDelta += touch.deltaPosition;
                        // deltaPosition is summed frame by frame, so the threshold applies to the
                        // whole drag since Began. Setting isSet then blocks further sends until
                        // the next Began.
                        if (totalDelta.x >= DRAG_RANGE)
                        {
                            isSet = true;
                            transform.parent.SendMessage("Drag", false);
                        }
                        else if (-totalDelta.x >= DRAG_RANGE)
                        {
                            isSet = true;
                            transform.parent.SendMessage("Drag", true);
                        }
                    }
                }
            }
        }        
    }

    void OnMouseDown()
    {
        startPoint = Input.mousePosition;
        isSet = false;
    }

    void OnMouseDrag()
    {
        // Unlike the touch path, the offset is measured directly from the press point rather than
        // summed.
        int endPoint = (int)(Input.mousePosition.x - startPoint.x);

        if (!isSet)
        {
            if (endPoint >= DRAG_RANGE)
            {
                transform.parent.SendMessage("Drag", false);
                isSet = true;
            }
            else if (-endPoint >= DRAG_RANGE)
            {
                transform.parent.SendMessage("Drag", true);
                isSet = true;
            }
        }        
    }

    public void Drag(bool direction)
    {
        // Passes a Drag received from a child on to this object's parent, but only in the Editor.
        // DontRequireReceiver avoids an error when the parent has no Drag method.
        if (Application.isEditor)
        {
            transform.parent.SendMessage("Drag", direction, SendMessageOptions.DontRequireReceiver);
        }     
    }

}
