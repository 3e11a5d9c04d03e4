using UnityEngine;

/// <summary>
/// Draws num as a row of sprites centred on this object, or as a single rank sprite for 1 to 3.
/// </summary>
public class ImageNumber : MonoBehaviour
{
    public int num;							//作为判断的数字
	private bool isInited;					//是否初始化
	public bool isUseRank;					//是否使用排名
	
	//带入到功能所需要使用到的前缀图片名字
    public string PRE_STR = "num_red_";
	
    public string RANK_PRE = "rank_";

	//带入到功能所需要使用到的对于条目的名字
    public string NUM_PATH = "UI/Common/ImageNumberItem";
	
    public string RANK_PATH = "UI/Common/ImageRankItem";

    public float ITEM_WIDTH = 23;

    void Start()
    {
        UpdateNum();
		isInited=true;
    }

    //用于设置数值
    public void SetNum(int value)
    {
        num=value;
		// Before Start has run, only the value is stored; Start draws it once.
		if(isInited)
		{
            UpdateNum();
		}
    }

	//用于设置数值与是否使用排名功能
	public void SetNum(int value,bool useRank)
	{
		// The flag is set before SetNum draws, so it affects that drawing.
		isUseRank=useRank;
		SetNum(value);
	}

    //用于创建条目根据传递进来的参数
    Transform CreateItem(Transform parent, GameObject o, string prefix, int pos)
    {
        // Unused here: UpdateNum builds its children inline.
        GameObject g = (GameObject) Instantiate(o);//以Object来创建一个新的GameObject资源
		
		//设置GameObject的名字
        g.name = prefix + pos;
		
		//取得Transform
        Transform t = g.transform;
		
		//设置Transform的父节点
        t.parent = parent;
		
		//设置Transform的缩放值，这个跟随着对象已经定义好的缩放值
        t.localScale = o.transform.localScale;
		
		//设置Transform的位置，这个跟随着对象已经定义好的本地坐标值
        t.localPosition = o.transform.localPosition;
		
		//设置Transform的GameObject的名字
        t.name = g.name;
        return t;
    }

    /// <summary>
    /// 创建图片数字
    /// </summary>
    public void UpdateNum()
    {
		//移除之前创建的子对象
		foreach (Transform child in this.transform)
		{
			Destroy(child.gameObject);
		}
		//全局内部变量num，如果是大于0并且小于或等于3的时候，这个时候使用的排名数字的加载，从预置对象中来的
        if (isUseRank && num > 0 && num <= 3)
        {
			//加载预派生对象资源,根据指定的RANK_PATH来加载
			GameObject g1= (GameObject)Resources.Load(RANK_PATH);
			GameObject g = (GameObject) Instantiate(g1);//以Object来创建一个新的GameObject资源
		
			//设置GameObject的名字
			g.name = ""+ num;
			
			//取得Transform
			Transform t= g.transform;
		
			//设置Transform的父节点
			t.parent =this.transform;
			
			//设置Transform的缩放值，这个跟随着对象已经定义好的缩放值
			t.localScale =g1.transform.localScale;
			
			//设置Transform的位置，这个跟随着对象已经定义好的本地坐标值
			t.localPosition =new Vector3(0,0,0);
			
			//设置Transform的GameObject的名字
			t.name = g.name;
			
			//获取子对象上的UISprite组件，并且设置图片的展现
			t.GetComponent<UISprite>().spriteName = RANK_PRE + num;
			return;
        }

        //把数字转为字符串
		string nums = num.ToString();

        //计算坐标的x轴偏移
        float startX = 0.0f + (nums.Length * ITEM_WIDTH / 2.0f - ITEM_WIDTH / 2.0f) * (-1);
		
		//加载预派生对象资源,根据指定的NUM_PATH
		GameObject g2= (GameObject)Resources.Load(NUM_PATH);

        // Old children are removed at the start of each call, so calling it again redraws
        // sprites.
        for (int i = 0; i < nums.Length; i++)
        {
			GameObject g1 = (GameObject) Instantiate(g2);//以Object来创建一个新的GameObject资源

			//设置GameObject的名字
			g1.name = "" + i;
			
			//取得Transform
			Transform t = g1.transform;
		
			//设置Transform的父节点
			t.parent = this.transform;
			
			//设置Transform的缩放值，这个跟随着对象已经定义好的缩放值
			t.localScale = g2.transform.localScale;
			
			//设置Transform的位置，x方向为了输出每个数字错位
			t.localPosition = new Vector3(startX, 0, 0);
			
			//设置Transform的GameObject的名字
			t.name = g1.name;

            //获取子对象上的UISprite组件，并且设置图片的展现
            t.GetComponent<UISprite>().spriteName = PRE_STR + nums[i];

            //针对于图片的增量
            startX = startX + ITEM_WIDTH;
        }
	}
}
