/*
 * Drags seeds onto farm plots. Dragging a seed records its slot and seed number in static fields.
 * Dropping it on a "field" object then calls ArmyFarmManager.GrowPlant with that seed and the
 * plot's number, and clears the drag image.
 */
using UnityEngine;

public class ArmyFarmDrag : MonoBehaviour
{
    public DragTextrue drag;
    /// <summary>
    /// These fields are static because the dragged seed and the plot that receives the drop are
    /// different instances, and both must see the same drag state.
    /// </summary>
    private static bool mIsDragging = false;
    private static int DragId;//拖拽土地ID（土地标识）
    private static int SeedNum;//拖拽的种子编号
    public int numid = -1;//田地序号 或者 种子编号
    public int seedNum = -1;
    [SerializeField]
    private ArmyFarmManager armyFarm = null;

    void OnPress(bool isPressed)
    {
        // Plots are only drop targets, so pressing one never starts a drag.
        if (transform.name == "field")
            isPressed = false;
        mIsDragging = isPressed;
        if (!isPressed)
        {
            SetGenBat();
        }
    }

    void SetGenBat()
    {
        drag.SetAtlas();
    }


    void OnDrop()
    {
        DropEvent(drag.GetStartTran(), transform);
    }

    void DropEvent(Transform _strat, Transform _end)
    {
        if (_strat == null || _end == null)
        {
            return;
        }
        switch (_strat.name)
        {
            case "seed":
                if (_end.name == "field")
                {
                    // DragId and SeedNum come from the seed recorded in OnDrag, while numid here
                    // is the target plot's number.
                    armyFarm.GrowPlant(DragId, SeedNum, numid);
                    drag.DeleteTran();
                }
                break;
        }
    }

    void OnDrag()
    {
        if (mIsDragging)
        {
            switch (transform.name)
            {
                case "seed":
                    // A seed slot whose numid is -1 holds no seed and cannot be dragged.
                    if (numid != -1)
                    {
                        drag.SetAtlas(transform,
                            GetComponent<UISprite>().atlas, GetComponent<UISprite>().spriteName);
                        DragId = numid;
                        SeedNum = seedNum;
                    }
                    break;
            }
        }
    }
}
