using UnityEngine;


public class DragTextrue : MonoBehaviour {


    private UISprite mSprite;
    private Transform mTrans;
    /// <summary>
    /// Source transform recorded by SetAtlas; callers read it through GetStartTran and clear it
    /// with DeleteTran.
    /// </summary>
    private Transform StartTran;

    public DragTextrue() { }

    private void SetStartTran(Transform tran)
    {
        this.StartTran = tran;
    }

    public Transform GetStartTran()
    {
        return StartTran;
    }

    public void DeleteTran()
    {
        StartTran = null;
    }

    private void Awake () {
		mSprite = transform.GetComponent<UISprite>();	
		mTrans = transform;
	}
	
	/// <summary>
	/// Shows the named sprite from the given atlas and places it at the source's position; once the
	/// atlas is set, Update makes the sprite follow the mouse.
	/// </summary>
	public void SetAtlas (Transform _tran,UIAtlas _atlas,string name) {
        SetStartTran(_tran);
        mSprite.atlas = _atlas;
        mSprite.sprite = _atlas.GetSprite(name);
        mSprite.enabled = true;
        mTrans.localPosition = _tran.position;
        this.enabled = true;
	    
	}

    /// <summary>
    /// Only hides the sprite; the atlas stays assigned, so Update keeps moving it.
    /// </summary>
    public void SetAtlas()
    {
        mSprite.enabled = false;
    }

	// Update is called once per frame
	void Update () {
        // Follows the mouse only after an atlas has been assigned.
        if (mSprite.atlas != null)
        {

            Vector3 mDragPos = Input.mousePosition;

            int x = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().w;
            int y = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().h;

            //按屏幕百分比转换位置
            mDragPos.x -= Screen.width / 2f;
            // The centred pointer is scaled to the w-by-h space, e.g. with screen width 1920, w
            // 1280 and mouse x 1440: (1440-960)*1280/1920 = 320.
            mDragPos.x *= x / (float)Screen.width;
            mDragPos.y -= Screen.height / 2f;
            mDragPos.y *= (float)y / Screen.height;
            

            // Fixed depth for the dragged sprite.
            mDragPos.z = -525;
            mTrans.localPosition = mDragPos;
        }
	}
}
