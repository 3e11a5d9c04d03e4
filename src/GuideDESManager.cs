/*
 * Drives the first guide screen. Child objects whose names contain Steps plus an index are shown
 * one at a time, a country can be picked and sent to the server, and goto_strong hands over to the
 * StrongGuide prefab. Start polls for the main UI's activity_List and places a padded click
 * collider over it. When a present marker is assigned, Start also asks the server for the player's
 * country info. set_choose_present places that marker from the returned country id and shows the
 * reward text, and the static _country carries the pick from ChooseCountry to Choose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class GuideDESManager : MonoBehaviour
{
    /// <summary>
    /// Index of the next Steps child to show; NextSteps shows it and then increments.
    /// </summary>
    private int steps = 0;
    #region initPres
    [SerializeField]
    private Transform choose_present;
    [SerializeField]
    private UILabel present_des;
    #endregion

    #region NGUIUI特殊限制
    /// <summary>
    /// 1, 2 or 3 from ChooseCountry; read by Choose when OK is pressed.
    /// </summary>
    static int _country;
    private Vector3 pos_shu = new Vector3(200, 0, 0);
    private Vector3 pos_wu = new Vector3(401, 0, 0);
    #endregion

    public static bool isGuideDes = false;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(FindTransform(UISystemManager.uiManager.mainInfo , "mainInfo","activity_List"));
        isGuideDes = true;
        NextSteps();
        if (choose_present != null)
        {
            UIManager.ContryInfoType = 2;
            _System.netWorld.SendQuestionScenceInfo("User.getUserRoleContryInfo", false, true);
        }
    }

    public void set_choose_present(ISFSObject result)
    {
        int id = result.GetInt("rCountryId");
        string reward = result.GetUtfString("rReward");
        // Id 1 moves the marker to pos_shu (200,0,0) and 3 to pos_wu (401,0,0); 2 or any other id
        // leaves it where it is.
        switch (id)
        {
            case 1: choose_present.localPosition = pos_shu;
                break;
            case 2:
                break;
            case 3: choose_present.localPosition = pos_wu;
                break;
        }
        present_des.text = reward;
        UISystemManager.uiManager.set_enable(choose_present, true, false);
    }

    private void NextSteps()
    {
        Debug.Log(steps);
        SetActive();
        steps++;
    }

    public void goto_strong()
    {
        Steps();
    }

    private void Steps()
    {
        Debug.Log("in");
        // The guide prefab is placed before this object is destroyed, and placing it also removes
        // BigLoading.
        BeginnersguideManager.LoadGuide(UISystemManager.uiManager.transform.gameObject, "StrongGuide");
        StrongGuidanceManager.isStrongGuide = true;
        isGuideDes = false;
        Destroy(transform.gameObject);
    }

    private void SetActive()
    {
        bool isBool = false;

        for( int i = 0;i < transform.GetChildCount(); i++)
        {
            Transform t_ = transform.GetChild(i);

            // Children without Steps in their name are left untouched.
            if( !t_.name.Contains("Steps"))
            {
                continue;
            }

            isBool = false;
            
            // This is Contains, not equality: at steps 1 both Steps1 and Steps12 would be shown.
            if( t_.name.Contains("Steps" + steps.ToString()))
            {
                isBool = true;
            }

            t_.gameObject.SetActiveRecursively(isBool);
        }
    }
    private void ChooseCountry(string _name)
    {
        string strName = string.Empty;
        // An unknown name leaves strName empty and _country unchanged.
        switch( _name)
        {
            case "shu" :
                strName = MutliLanguage.GetText("comm_country_shu");
                _country = 1;
                break;
            case "wei" :
                strName = MutliLanguage.GetText("comm_country_wei");
                _country = 2;
                break;
            case "wu" :
                strName = MutliLanguage.GetText("comm_country_wu");
                _country = 3;
                break;
        }
        
        GameObject objPrefab = Resources.Load("Guide/Choose") as GameObject;

        if( objPrefab != null )
        {
            GameObject obj = Instantiate( objPrefab) as GameObject ;
            // Local position and scale are copied after parenting so the popup keeps the prefab's
            // own values.
            obj.transform.parent = transform;
            obj.transform.localPosition = objPrefab.transform.localPosition;
            obj.transform.localScale = objPrefab.transform.localScale;
            obj.name = objPrefab.name;

            obj.transform.FindChild("Label").GetComponent<UILabel>().text = MutliLanguage.GetText("chooseCountry_tip6", strName) + "[00CC00]" + MutliLanguage.GetText("chooseCountry_tip7");
        }
    } 

    private void Choose( string _name)
    {
        switch(_name)
        {
            case "OK" :
                    // Only OK sends the country; both answers end with this whole guide object
                    // destroyed.
                    _System.netWorld.SetLoading(true , false);
                    SFSObject sfs_ = new SFSObject();
                    sfs_.PutInt("contryId" , _country);
                    _System.netWorld.Sendqestion("User.setUserRoleContry", sfs_, false);
                    Debug.Log( "chooseCountry" + _country);
                    steps++;
                break;
            case "Cancel" :
                break;
        } 
        Destroy(transform.gameObject);
    }

    private IEnumerator FindTransform(Object _transfrom, string _transformName , string _path)
    {
        Transform t_ = null;
        bool isNull = true;
        switch (_transformName)
        {
            // The passed object is replaced by the current mainInfo. While it is null, the
            // coroutine waits 0.5 seconds and starts itself again, polling until the main UI
            // exists.
            case "mainInfo":
                _transfrom = UISystemManager.uiManager.mainInfo;
                if (_transfrom != null)
                {
                    isNull = false;
                    t_ = UISystemManager.uiManager.mainInfo.transform.FindChild(_path);
                    FindMainUIActivi(t_.localPosition, new Vector3(160, 600, 1));
                }
                break;
        }

        if( t_ == null)
        {
            yield return new WaitForSeconds(0.5f);

            if(isNull)
            StartCoroutine(FindTransform(_transfrom , _transformName, _path));
        }
    }

    private void FindMainUIActivi(Vector3 _pos , Vector3 _collScal)
    {
        GameObject coll_ = new GameObject();
        coll_.name = "addColl";
        coll_.layer = 11;
        coll_.transform.parent = transform;
        coll_.transform.localPosition = _pos;
        coll_.transform.localScale = Vector3.one;

        BoxCollider bCollider_= coll_.AddComponent<BoxCollider>();
        bCollider_.center = new Vector3(0, 0, -5);
        Vector3 vScale_ = _collScal;
        // Padding by 10: the (160,600,1) passed from FindTransform gives a collider size of
        // (170,610,1).
        vScale_.x += 10;
        vScale_.y += 10;
        bCollider_.size = vScale_;
    }
}
