/*
 * Downloads the notice list from the notice server as JSON when the panel wakes, then builds one
 * row per notice and shows the first one. Each notice's last seen UpdateTime is kept in
 * PlayerPrefs under its NewsId, which decides whether the row gets a "new" marker. set_tx swaps
 * the content text, moves the selection highlight and resizes the text collider. It restores the
 * scroll panel position and clip range cached in Start. set_effect shows or hides the action
 * button by NewsType, but only in game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeManager : MonoBehaviour {
    [SerializeField]
    UILabel tx;
    [SerializeField]
    Transform list;
    [SerializeField]
    Transform copy;
    [SerializeField]
    Transform effect;
    [SerializeField]
    Transform get_p;
    [SerializeField]
    UILabel effect_tx;
    [SerializeField]
    BoxCollider tx_collider;
    [SerializeField]
    Transform tx_tran;
    UISlicedSprite choose;
    /// <summary>
    /// Static flag that NoticeClick clears when the panel is closed outside the game.
    /// </summary>
    public static bool notice_on = false;
    Vector3 collider_pos1,collider_pos2;
    Vector3 tx_tran_pos;
    Vector4 tx_clip_pos;
    private string g_VerifyServer = string.Empty;
    NewsLog[] news;
    /// <summary>
    /// Text height threshold. Content taller than this turns on the drag collider in set_tx.
    /// </summary>
    float less_size = 13;
    public class NewsLog
    {
        public string NewsTitle;
        public int IsShow;
        public int NewsOrder;
        public int NewsType;
        public string NewsContent;
        public string NewsBtnDes;
        public int AddTime;
        public int NewsId;
        public int UpdateTime;
        public string lang;
    }
    void Awake () {
        g_VerifyServer = SdkInit.g_noticeServer;
        // In game, clicks on the screen behind are blocked while the panel is open. Update also
        // keeps clearing the flag every frame.
        if (NetWorld.ingame == true) UIManager.isClickScreen = false;
        StartCoroutine(GetNotice());
	}
	
    void Start()
    {
        collider_pos1 = tx_collider.center;
        collider_pos2 = tx_collider.size;
        tx_tran_pos = tx_tran.localPosition;
        // These cached values let set_tx put the collider and scroll view back in place for each
        // notice.
        tx_clip_pos = tx_tran.GetComponent<UIPanel>().clipRange;
    }
	// Update is called once per frame
	void Update () {
        if(UIManager.isClickScreen == true)
        {
            UIManager.isClickScreen = false;
            Debug.Log("set");
        }
    }
    IEnumerator GetNotice()
    {
        WWWForm form = new WWWForm();
        form.AddField("loginChannel", 0);
        // The request is a form POST with the login channel, the chosen server and the current
        // language.
        form.AddField("serverId", SdkInit.g_serverChoosed);
        form.AddField("language", MutliLanguage.GetCurrentLanguageName());
        WWW w = new WWW(g_VerifyServer, form);
        yield return w;
        NewsLog[] _news = new NewsLog[w.size];
        // The array sized from w.size is replaced by the parsed result, so news holds exactly the
        // server's entries.
        _news = LitJson.JsonMapper.ToObject<NewsLog[]>(w.text);
        news = _news;

        set_list();
        
    }
    void set_list()
    {
        int num = news.Length;
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                NewsLog _news = news[i];
                bool isnew = false;
                string id = _news.NewsId.ToString();
                // A notice counts as new if its id has no stored key or its stored time differs.
                // For example, stored 100 against a server value of 120 marks it new and stores
                // 120, so the next open shows it as read.
                if (PlayerPrefs.HasKey(id))
                {
                    if(PlayerPrefs.GetInt(id) != _news.UpdateTime)
                    {
                        isnew = true;
                    }
                    PlayerPrefs.SetInt(id, _news.UpdateTime);
                }
                else
                {
                    isnew = true;
                    PlayerPrefs.SetInt(id,_news.UpdateTime);
                }
                Transform item = copy;
                // Row 0 reuses the template object. Every later row is a copy parented under the
                // list, placed at the template's position and given unit scale.
                if (i != 0)
                {
                    GameObject temp = Instantiate(copy.gameObject) as GameObject;
                    item = temp.transform;
                    item.parent = list;
                    item.localPosition = copy.localPosition;
                    item.localScale = Vector3.one;
                }
                UILabel name = item.FindChild("Label").GetComponent<UILabel>();
                if (isnew == true) name.transform.localPosition = new Vector3(18.1f, 3.79f, -1);
                else name.transform.localPosition = new Vector3(0, 3.79f, -1);
                name.text = _news.NewsTitle;
                // The row index stored here is what NoticeClick passes back to set_tx and
                // set_effect.
                item.GetComponent<NoticeClick>().id = i;
                UISprite icon_new = item.FindChild("icon_new").GetComponent<UISprite>();
                icon_new.enabled = isnew;
                if (NetWorld.ingame == true)
                {
                    // The button follows row 0, the row that set_tx(0) selects below.
                    set_effect(0);
                }
                
            }
            list.GetComponent<UIGrid>().Reposition();
            // The highlight starts on the template, which is row 0. This must be assigned before
            // set_tx, because set_tx disables the current highlight first.
            choose = copy.FindChild("choose").GetComponent<UISlicedSprite>();
            choose.enabled = true;
            set_tx(0);
            if (NetWorld.ingame == true)
            {
                UISystemManager.uiManager.set_enable(get_p);
            }
        }
    }
    public void set_effect(int id)
    {
        if (NetWorld.ingame == true)
        {
            // Requires news to be loaded and id to be a valid index. NewsType 0 hides the action
            // button, 1 shows it with NewsBtnDes as its text, and other types leave it unchanged.
            NewsLog _news = news[id];
            switch (_news.NewsType)
            {
                case 0:
                    UISystemManager.uiManager.set_enable(effect, false);
                    break;
                case 1:
                    UISystemManager.uiManager.set_enable(effect);
                    effect_tx.text = _news.NewsBtnDes;
                    break;
            }   
        }
    }
    public void set_tx(int id)
    {
        // Ids at or past the end of the list only log a message.
        if (id < news.Length)
        {
            tx.text = news[id].NewsContent;
            effect.GetComponent<NoticeClick>().id = news[id].NewsType;
            choose.enabled = false;
            // The highlight is looked up by child index under the list, so child order must match
            // the news indices.
            choose = list.GetChild(id).FindChild("choose").GetComponent<UISlicedSprite>();
            choose.enabled = true;
            float h = tx.relativeSize.y;
            if (h > less_size)
            {
                // The collider matches the text height, with its centre at -h/2 so its top edge
                // sits at y = 0. For h = 200, the centre is -100 and the size is 200.
                tx_collider.center = new Vector3(collider_pos1.x, -h/2, 0);
                tx_collider.size = new Vector3(collider_pos2.x, h, 1);
                tx_collider.enabled = true;
            }
            else
            {
                tx_collider.center = collider_pos1;
                tx_collider.size = collider_pos2;
                tx_collider.enabled = false;
            }
            // Each notice starts scrolled to the top by resetting the panel's position and clip
            // range.
            tx_tran.localPosition = tx_tran_pos;
            tx_tran.GetComponent<UIPanel>().clipRange = tx_clip_pos;
        }
        else
        {
            Debug.Log("out of news");
        }
    }
}
