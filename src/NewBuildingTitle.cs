/*
 * Fills a building title popup with text and a texture loaded from _Path, giving the UITexture its
 * own material copy. On Start it pushes same-named siblings back on z and blocks screen clicks.
 * OnClickConfirm lifts the block, messages the parent with the handler set by SetRecvHandler and
 * destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewBuildingTitle : MonoBehaviour {
    [SerializeField]
    private UILabel buildDes;
    [SerializeField]
    private UITexture tex;
    /// <summary>
    /// Shared count of SetInfo calls across all titles.
    /// </summary>
    public static int _num;
    /// <summary>
    /// Maps a building to its texture file name; SetList fills it once.
    /// </summary>
    private Dictionary<eBuildingName, string> list = new Dictionary<eBuildingName, string>(); 

    private string m_handler = string.Empty;
    #region photo
    private static string _Path = "buildingTexture/buildingTexture/";
    public static void SetTitlePath(string path)
    {
        // No slash is added before path: SetTitlePath("_en") gives
        // buildingTexture/buildingTexture_en/.
        _Path = "buildingTexture/buildingTexture" + path + "/";
    }
    #endregion

    void Start()
    {
        UIManager.isClickScreen = false;
        int nNum_ = transform.parent.childCount;
        string name = transform.name;
        for( int i = 0; i < nNum_; i ++)
        {
            Transform tf = transform.parent.GetChild(i);
            // Every other sibling with this name moves +15 on z, so a sibling at z 0 goes to 15,
            // and to 30 when a third such title starts.
            if (tf.name == name && tf != transform)
            {
                Vector3 vPos_ = tf.localPosition;
                tf.localPosition = new Vector3(vPos_.x , vPos_.y , vPos_.z + 15);
            }
        }
    }
    private bool SetList()
    {
        // Returns false once filled, so repeated calls cannot add duplicate keys.
        if (list.Count > 0)
            return false;
        list.Add(eBuildingName.eChengMeng, "chengmeng");
        list.Add(eBuildingName.eSBF_FM, "SBF_FM");
        list.Add(eBuildingName.eDJT_ZW, "DJT_ZW");
        list.Add(eBuildingName.eGD_BZ, "GD_BZ");
        list.Add(eBuildingName.eSBF_QH, "SBF_QH");
        list.Add(eBuildingName.eDTJ_LH, "DJT_LH");
        list.Add(eBuildingName.eLT, "LT");
        list.Add(eBuildingName.eDJT_PY, "DJT_PY");
        list.Add(eBuildingName.eYZ, "YZ");
        list.Add(eBuildingName.eYST_XQ, "YST_XQ");
        list.Add(eBuildingName.eSBF_ZC, "SBF_ZC");
        list.Add(eBuildingName.eZCS, "ZCS");
        list.Add(eBuildingName.eDJT_CC, "DJT_CC");
        list.Add(eBuildingName.eHYD, "HYD");
        list.Add(eBuildingName.eXJ, "XJ");
        list.Add(eBuildingName.eDJT_SJ, "SJ");
        list.Add(eBuildingName.eYST_SB, "YST_SB");
        list.Add(eBuildingName.eYZ_ZQ, "YZ_ZQ");
        list.Add(eBuildingName.eSBF_JX, "SBF_JX");
        list.Add(eBuildingName.eHYS, "HYS");
        return true;
    }
    /// <summary>
    /// 设置标题信息
    /// </summary>
    public IEnumerator SetInform(string _text, eBuildingName _type)
    {
        // Yielding the bool only delays one frame; a building missing from list then throws on
        // lookup.
        yield return SetList();
        buildDes.text = _text;
        Debug.Log(list[_type]);
        Texture tex_ = Resources.Load( _Path + list[_type]) as Texture;
        
        // A new material so that changing mainTexture does not alter the shared material other
        // UITextures use.
        Material _m = new Material(tex.material);
        tex.material = _m;
        tex.material.mainTexture = tex_;

        UISystemManager.uiManager.AddNewShow(list[_type]);
    }
    /// <summary>
    /// 设置新手引导的信息
    /// </summary>
    /// <param name="text">文本</param>
    /// <param name="texture">图片</param>
    public void SetInfo(string text ,string texture , float posz = -1)
    {
        _num++;
        buildDes.text = text;
        Texture tex_ = Resources.Load(_Path + texture) as Texture;

        Material _m = new Material(tex.material);
        tex.material = _m;
        tex.material.mainTexture = tex_;
        UISystemManager.uiManager.AddNewShow(texture);

        // -1 is the no-offset default, so an offset of exactly -1 is never applied; posz 20 moves
        // the title 20 along z.
        if( posz != -1)
        {
            transform.localPosition += new Vector3(0 , 0 , posz);
        }
    }
    /// <summary>
    /// 设置接受函数
    /// </summary>
    /// <param name="handler"></param>
    public void SetRecvHandler( string handler)
    {
        m_handler = handler;
    }
    
    private void OnClickConfirm( string param )
    {
        UIManager.isClickScreen = true;
        if ( m_handler != null && m_handler.Length > 0 )
            transform.parent.SendMessage( m_handler , null , SendMessageOptions.DontRequireReceiver );
        Destroy(transform.gameObject);
    }

}
