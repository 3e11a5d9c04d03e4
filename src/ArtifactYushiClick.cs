/*
 * Lets icons be dragged between slots named yushi1 to yushi4 and a slot named baoshi, and turns
 * each drop into a SendHoleEvent call. A press sets a static dragging flag. OnDrag on the source
 * hands its tx sprite to the shared DragTextrue and stores its numid in the static DragToolId.
 * OnDrop on the target reads the start transform back from that DragTextrue. Both statics are
 * shared by every instance, which is how the drop target learns the source's id.
 */
using UnityEngine;
public class ArtifactYushiClick : MonoBehaviour
{
    /// <summary>
    /// 是否在拖动东西
    /// </summary>
    private static bool mIsDragging = false;
    /// <summary>
    /// 拖动的是谁
    /// </summary>
    private static int DragToolId;
    /// <summary>
    /// Slot id; a yushi slot left at -1 starts no drag.
    /// </summary>
    public int numid = -1;

    public DragTextrue drag;
    void OnPress(bool isPressed)
    {
        Debug.Log("press");
        // The weaponkuang slot is forced to the released state, so it never drags and every press
        // on it calls SetGenBat.
        if (transform.name == "weaponkuang")
        {
            isPressed = false;
        }
        mIsDragging = isPressed;
        if (!isPressed)
        {
            SetGenBat();
        }
    }

    #region 拖动刷新
    private void SetGenBat()
    {
        drag.SetAtlas();
    }
    #endregion

    void OnDrop(){
        DropEvent(drag.GetStartTran(), transform);
    }

    #region OnDrop处理
    private void DropEvent(Transform _strat, Transform _end)
    {
        if (_strat == null || _end == null)
        {//如果有为空则不执行
            return;
        }
        switch (_strat.name)
        {//开始的动作
            case "yushi1":
            case "yushi2":
            case "yushi3":
            case "yushi4":
                if (_end.name == "baoshi")
                {
                    // A disabled tx sprite marks an empty target, which sends code 1 with -1;
                    // otherwise code 3 goes out with this target's numid.
                    if (!_end.FindChild("tx").GetComponent<UISprite>().enabled)
                    {//如果此时没有运势石则  镶嵌
                        UISystemManager.uiManager.ystUI.sb().SendHoleEvent(-1, DragToolId, 1);
                    }
                    else
                    {//如果已有运势石  则交换
                        UISystemManager.uiManager.ystUI.sb().SendHoleEvent(numid, DragToolId, 3);
                    }
                }
                else if (_end.name == "icon")
                {
                    UISystemManager.uiManager.ystUI.sb().SendHoleEvent(-1, DragToolId, 1);
                }
                break;
            case "baoshi":
                // Dragging out of baoshi onto any yushi slot or yushibg sends code 2 with the ids
                // in the reverse positions; other targets do nothing.
                switch (_end.name)
                {
                    case "yushi1":
                    case "yushi2":
                    case "yushi3":
                    case "yushi4":
                    case "yushibg":
                        UISystemManager.uiManager.ystUI.sb().SendHoleEvent(DragToolId, -1, 2);
                        break;
                }
                break;
        }
    }
    #endregion
    #region 自己的Drag处理
    void OnDrag()
    {
        if (mIsDragging)
        {//拖拽瞬间不跟随鼠标移动父节点
            switch (transform.name)
            {
                case "yushi1":
                case "yushi2":
                case "yushi3":
                case "yushi4":
                    // A yushi slot still at -1 registers nothing, so DragToolId keeps its earlier
                    // value.
                    if (numid != -1)
                    {
                        drag.SetAtlas(transform, transform.FindChild("tx").GetComponent<UISprite>().atlas, transform.FindChild("tx").GetComponent<UISprite>().spriteName);
                        DragToolId = numid;
                    }
                    break;
                case "baoshi":     
                    if(transform.FindChild("tx").GetComponent<UISprite>().enabled){
                        drag.SetAtlas(transform, transform.FindChild("tx").GetComponent<UISprite>().atlas, transform.FindChild("tx").GetComponent<UISprite>().spriteName);
                        DragToolId = numid;
                    }
                    break;
            }
        }
    }
    #endregion
}
