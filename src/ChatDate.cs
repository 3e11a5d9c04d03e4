/*
 * Keeps the chat history and formats chat lines. outset takes a server push, builds a sender from
 * it and formats the line with set_mes. It stores the line as a chat_mesage per channel and as a
 * plain line in the save_* lists, and, when there is a sender, as a name_link in link_list. The
 * instance_link overloads redraw clickable name underlines as copies of the link template under
 * Print, keeping per-channel position records in world_list, legion_list and private_list. Many
 * methods work on _System.chatDate rather than this instance, and mes_num keys both messages and
 * links.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using System.Text;
using System.Linq;

public class ChatDate : MonoBehaviour
{
    /// <summary>
    /// Plain formatted lines per channel. set_mes(Chat_Type) joins them into one text, and add_mes
    /// appends to them and trims each list to 100.
    /// </summary>
    public System.Collections.ArrayList world_mes = new ArrayList();
    public System.Collections.ArrayList legion_mes = new ArrayList();
    public System.Collections.ArrayList private_mes = new ArrayList();
    public Transform link;
    /// <summary>
    /// Last key handed out. save_chat_mes and the instance_link overloads that add a link each take
    /// ++mes_num, so keys rise across all channels and the smallest key in a list is its oldest
    /// entry.
    /// </summary>
    public int mes_num = 0;

    /// <summary>
    /// NGUI-style colour tags; "[-]" closes the last colour.
    /// </summary>
    string nomal = "[000000]";
    string green = "[119311]";
    string blue = "[00aeef]";
    string yellow = "[FFF200]";
    string orange = "[c4730a]";
    string pink = "[ff3380]";
    string zi = "[00067f]";
    string grey = "[CCCCCC]";
    string xian = "[CCCCCC]----------------------------------------------------------------------[-]\n";
    string link_xian = "__________";
    /// <summary>
    /// Blank run put after the channel tag when vip_level is above 0.
    /// </summary>
    string vip_space = "        ";//vip的位子
    public string world_tx = string.Empty;
    public string legion_tx = string.Empty;
    public string private_tx = string.Empty;

    /// <summary>
    /// Messages of each channel in arrival order, keyed by mes_num; system messages go with world.
    /// The chat panels rebuild their lists from these.
    /// </summary>
    public Dictionary<int, chat_mesage> world_mesage = new Dictionary<int, chat_mesage>();
    public Dictionary<int, chat_mesage> legion_mesage = new Dictionary<int, chat_mesage>();
    public Dictionary<int, chat_mesage> private_mesage = new Dictionary<int, chat_mesage>();
    /// <summary>
    /// Unread legion and private messages, shown on the chat panel's tabs.
    /// </summary>
    public int legion_new_num = 0;
    public int private_new_num = 0;
    /// <summary>
    /// Most messages and name links kept per channel, and most rows a chat list holds.
    /// </summary>
    public int max_num = 100;
    /// <summary>
    /// Formatted lines that came in while no chat panel showed them, waiting to be printed.
    /// </summary>
    public ArrayList save_world_mes = new ArrayList();
    public ArrayList save_legion_mes = new ArrayList();
    public ArrayList save_private_mes = new ArrayList();
    /// <summary>
    /// Clickable name links of each channel, keyed by mes_num.
    /// </summary>
    public Dictionary<int, name_link> world_list = new Dictionary<int, name_link>();
    public Dictionary<int, name_link> legion_list = new Dictionary<int, name_link>();
    public Dictionary<int, name_link> private_list = new Dictionary<int, name_link>();
    /// <summary>
    /// Name links of the saved lines; instance_link takes them over when a line is printed.
    /// </summary>
    public Dictionary<int, name_link> link_list = new Dictionary<int, name_link>();

    public Dictionary<int, name_link> get_save_link_list()
    {
        return link_list;
    }

    /// <summary>
    /// Stores a received message in its channel and hands it to an open mini chat.
    /// </summary>
    public void save_chat_mes(link_type type, string mes, sender sender_info)
    {
        chat_mesage cm = new chat_mesage();
        cm.mes = mes;
        cm.sender_info = sender_info;
        int key = ++mes_num;
        switch (type)
        {
            case link_type.legion_name:
                legion_mesage = Keep(legion_mesage, key, cm);
                break;
            case link_type.private_name:
                private_mesage = Keep(private_mesage, key, cm);
                break;
            default:
                world_mesage = Keep(world_mesage, key, cm);
                break;
        }
        // MiniChat is found by name under the UI root; when no mini chat is open, the message is
        // only stored.
        Transform mini = UISystemManager.uiManager.transform.FindChild("MiniChat");
        if (mini != null)
        {
            mini.GetComponent<MiniChat>().outset(type, cm);
        }
    }

    /// <summary>
    /// Returns a copy of list with the entry added and the oldest beyond max_num dropped. A new
    /// dictionary each time keeps the entries in arrival order and leaves a panel that is still
    /// walking the old one undisturbed.
    /// </summary>
    Dictionary<int, T> Keep<T>(Dictionary<int, T> list, int key, T value)
    {
        Dictionary<int, T> kept = new Dictionary<int, T>();
        // Number of entries to drop from the front. With max_num 100, 100 entries give skip 1, so
        // the result again holds 100; 40 entries give -59 and all are kept.
        int skip = list.Count + 1 - max_num;
        foreach (KeyValuePair<int, T> pair in list)
        {
            if (skip-- <= 0)
            {
                kept.Add(pair.Key, pair.Value);
            }
        }
        kept.Add(key, value);
        return kept;
    }

    /// <summary>
    /// Takes a chat push that no chat panel shows (the panel is closed or on another channel):
    /// shows its marquee copies when the panel is closed, stores the message and counts it as
    /// unread.
    /// </summary>
    public void outset(ISFSObject result)
    {
        // The panel counts as open when a child named _Chat exists under the UI root; the marquees
        // are shown only when it does not.
        bool panelOpen = UISystemManager.uiManager.transform.FindChild("_Chat") != null;
        string content = result.GetUtfString("content");
        bool isChat = false;
        ISFSArray area = result.GetSFSArray("area");
        // area lists where the push goes: 1 marks a chat line, and 2 and 3 feed the two marquees.
        // Other values are ignored.
        for (int i = 0; i < area.Count; i++)
        {
            switch (area.GetInt(i))
            {
                case 1:
                    isChat = true;
                    break;
                case 2:
                    if (!panelOpen)
                        UISystemManager.uiManager.AnnouncementUI.Set_ann1(content.Replace("\n", string.Empty));
                    break;
                case 3:
                    if (!panelOpen)
                        UISystemManager.uiManager.AnnouncementUI.Set_ann2(content);
                    break;
            }
        }
        // Marquee-only pushes stop here and are not stored.
        if (!isChat)
            return;

        int channel = result.GetInt("channel");
        sender _sender = null;
        bool own = false;
        // Channel 1 carries no sender block, so its line has a null sender and gets no name link.
        if (channel != 1)
        {
            ISFSObject senderinfo = result.GetSFSObject("sender");
            // An own private line is written with the chat panel's partner, so it counts as own
            // only while that panel is open.
            own = channel == 4 && panelOpen && senderinfo.GetInt("userId") == _System.gamedate.GetMainDate().userId;
            _sender = new sender();
            _sender.own_mes = own;
            _sender.userid = senderinfo.GetInt("userId");
            _sender.account = senderinfo.GetUtfString("userAccount");
            _sender.roleid = senderinfo.GetInt("userRoleId");
            _sender.name = senderinfo.GetUtfString("userRoleName");
            _sender.contry = senderinfo.GetUtfString("contryName");
            _sender.userAccount = senderinfo.GetUtfString("userAccount");
            _sender.userroleId = senderinfo.GetInt("userRoleId");
            _sender.legion = senderinfo.GetUtfString("legionName");
            _sender.vip_level = senderinfo.GetInt("vipLevel");
            // Admins get vip_level 10000, which also gives their lines the VIP gap.
            if (senderinfo.GetBool("isAdmin"))
            {
                _sender.vip_level = 10000;
            }
            // gender 1 gives ♂; any other value gives ♀.
            _sender.sexal = senderinfo.GetInt("gender") == 1 ? "♂" : "♀";
        }

        // Channels 3 and 4 go to legion and private; 1, 2 and any other channel go to world.
        link_type type = link_type.world_name;
        ArrayList saved = save_world_mes;
        if (channel == 3)
        {
            type = link_type.legion_name;
            saved = save_legion_mes;
            // Every legion line counts as unread, while own private lines do not.
            legion_new_num++;
        }
        else if (channel == 4)
        {
            type = link_type.private_name;
            saved = save_private_mes;
            if (!own)
                private_new_num++;
        }

        string mes = set_mes(Chat_Type.world, content, _sender, channel);
        save_chat_mes(type, mes, _sender);
        saved.Add(mes);
        // Trims the channel's saved lines back to 100 after the add.
        ReMoveMessage(saved);
        if (_sender != null)
        {
            name_link link = new name_link();
            link.type = type;
            link.sender_info = _sender;
            // Uses the key that save_chat_mes just gave the message, so a line and its link share
            // a key.
            link_list = Keep(link_list, mes_num, link);
        }

        // With the panel open, a legion or private push is passed to show_new_chat with the
        // matching Chat_Type.
        if (panelOpen && (channel == 3 || channel == 4))
        {
            UISystemManager.uiManager.chatUI.show_new_chat(channel == 3 ? Chat_Type.legion : Chat_Type.Private);
        }
    }

    public void delete_link_list()
    {
    }
    /// <summary>
    /// Joins the stored lines of the channel held by _System.chatDate. Chat_Type.system and any
    /// other value give an empty string.
    /// </summary>
    public string set_mes(Chat_Type _ChatType)
    {
        string bas = string.Empty;
        switch (_ChatType)
        {
            case Chat_Type.world:
                bas = Debug_mes(_System.chatDate.world_mes);
                break;
            case Chat_Type.legion:
                bas = Debug_mes(_System.chatDate.legion_mes);
                break;
            case Chat_Type.Private:
                bas = Debug_mes(_System.chatDate.private_mes);
                break;
        }
        return bas;

    }
    /// <summary>
    /// Returns the current text with _mes appended, then stores _mes so the next call includes it.
    /// The returned text is built before the trim.
    /// </summary>
    public string add_mes(Chat_Type _ChatType, string _mes)
    {
        string bas = set_mes(_ChatType);
        bas += _mes;
        switch (_ChatType)
        {
            case Chat_Type.world:
                _System.chatDate.world_mes.Add(_mes);
                ReMoveMessage(_System.chatDate.world_mes);
                break;
            case Chat_Type.legion:
                _System.chatDate.legion_mes.Add(_mes);
                ReMoveMessage(_System.chatDate.legion_mes);
                break;
            case Chat_Type.Private:
                _System.chatDate.private_mes.Add(_mes);
                ReMoveMessage(_System.chatDate.private_mes);
                break;
        }
      
        return bas;
    }
    /// <summary>
    /// Builds one line by channal: 1 is system and uses no sender, 2 is world, 3 is legion and 4 is
    /// private. Any other value gives an empty string. Legion lines, and private lines not marked
    /// own_mes, also go to the second marquee, whether or not the panel is open.
    /// </summary>
    public string set_mes(Chat_Type _ChatType, string send, sender sender_info, int channal)
    {
        string mes = string.Empty;
        string st = string.Empty;
        switch (channal)
        {
            case 1:
                mes = green + "【" + MutliLanguage.GetText("chat_info3") + "】[-][-n]" + send;
                break;
            case 2:
                // The legion name is added in angle brackets only when it is not empty.
                if (sender_info.legion != string.Empty)
                {
                    st = "<" + sender_info.legion + ">";
                }
                mes = zi+"【" + MutliLanguage.GetText("chat_info2") + "】";
                if (sender_info.vip_level > 0)
                {
                    mes += vip_space;
                }
                mes = mes + orange + sender_info.contry + "·" + sender_info.name + sender_info.sexal + st + "[-n]" + nomal + send;
                break;
            case 3:
                mes = blue + "【" + MutliLanguage.GetText("chat_info1") + "】";
                if (sender_info.vip_level > 0)
                {
                    mes += vip_space;
                }
                mes = mes + orange + sender_info.name + sender_info.sexal + "[-n]" + nomal + send;
                string te = blue + "【" + MutliLanguage.GetText("chat_info1") + "】" + nomal + send;
                UISystemManager.uiManager.AnnouncementUI.Set_ann2(te);
                break;
            case 4:
                if (sender_info.legion != null && sender_info.legion != string.Empty)
                {
                    st = "<" + sender_info.legion + ">";
                }
                if (sender_info.own_mes)
                {
                    // An own line shows the open panel's partner name from get_info, not the
                    // sender's own name.
                    mes = pink + MutliLanguage.GetText("chat_privatetip") + "【" + sender_info.contry + "·" + UISystemManager.uiManager.chatUI.get_info().sender_info.name + sender_info.sexal + st + "】[-n]" + nomal + send;
                }
                else 
                {
                    mes = pink + "【" + sender_info.contry + "·" + sender_info.name + sender_info.sexal + st + "】[-n]" + nomal + send;
                    string te2 = pink + "【" + MutliLanguage.GetText("chat_info") + "】" + nomal + send;
                    UISystemManager.uiManager.AnnouncementUI.Set_ann2(te2);
                }
                break;
        }
        return mes;
    }
    void ReMoveMessage(System.Collections.ArrayList messages)
    {
        // Drops one line when there are more than 100, so calling it after each Add keeps at most
        // 100: 100 lines plus one gives 101, trimmed back to 100.
        if (messages.Count > 100)
        {
            messages.RemoveAt(0);
        }
    }
    /// <summary>
    /// Concatenates the lines in stored order with no separator.
    /// </summary>
    public string Debug_mes(System.Collections.ArrayList _mes)
    {
        string bas = string.Empty;
        foreach (string st in _mes)
        {
            bas += st;
        }
        return bas;
    }
    /// <summary>
    /// Adds the name link for a line printed from the saved lines. It takes the first link of this
    /// channel from link_list and moves older links up by hang rows. It then records the new link
    /// at the template position and redraws every link of the channel.
    /// </summary>
    public void instance_link(int hang, Chat_Type _ChatType)
    {
        Dictionary<int, name_link> list = new Dictionary<int, name_link>();
        list = _System.chatDate.get_save_link_list();
        link_type name = change_type(_ChatType);
        name_link _b = new name_link();
        foreach (int ja in list.Keys)
        {
            // Null entries are skipped; if nothing matches, _b keeps the blank sender that
            // name_link creates.
            if (list[ja] != null)
                if (list[ja].type == name)
                {
                    _b.sender_info = list[ja].sender_info;
                    // list is link_list itself, so this consumes the saved link. Leaving the loop
                    // right after Remove matters, since enumerating a Dictionary after changing it
                    // throws.
                    list.Remove(ja);
                    break;
                }
        }
        _b.type = name;
        link_move(hang, _ChatType);
        GameObject ms = Instantiate(link.gameObject) as GameObject;
        ms.transform.parent = transform.FindChild("Print");
       
        // With hang 4 the link sits 31 units, one row, above the template.
        if (hang == 4)
        {
            ms.transform.localPosition = new Vector3(link.localPosition.x, link.localPosition.y + 31, link.localPosition.z);
        }
        else
        {
            ms.transform.localPosition = link.localPosition;
        }
        _b.pos = ms.transform.localPosition;
        Dictionary<int, name_link> list_link = type_to_list(_b.type);

        // The smallest key is the oldest entry. Removing only when Count exceeds max_num before
        // the Add lets the list reach max_num + 1, e.g. 101 for max_num 100.
        if (list_link.Count > _System.chatDate.max_num)
        {
            list_link.Remove(list_link.Keys.Min());
        }
        list_link.Add(++_System.chatDate.mes_num, _b);
        // delete_link hands every child of Print, this new copy included, to DestroyResources. The
        // next call then rebuilds all links of the channel from the stored records.
        delete_link();
        instance_link(_ChatType);
    }
    /// <summary>
    /// Any type other than world_name and legion_name selects private_list.
    /// </summary>
    public Dictionary<int, name_link> type_to_list(link_type type)
    {
        switch (type)
        {
            case link_type.world_name:
                return _System.chatDate.world_list;
            case link_type.legion_name:
                return _System.chatDate.legion_list;
            default:
                return _System.chatDate.private_list;
        }
    }
    /// <summary>
    /// Same as the overload above, but for a line built from a live push with its sender given
    /// directly. A null sender (a system line) still shifts the older links but records no new one.
    /// </summary>
    public void instance_link(sender _sender, int channal, int hang, Chat_Type _ChatType)
    {
        link_move(hang, _ChatType);
        GameObject ms = Instantiate(link.gameObject) as GameObject;
        ms.transform.parent = transform.FindChild("Print");
        
        if (hang == 4)
        {
            ms.transform.localPosition = new Vector3(link.localPosition.x , link.localPosition.y + 31 , link.localPosition.z);
        }
        else if (hang > 4)
        {
            ms.transform.localPosition = new Vector3(link.localPosition.x, link.localPosition.y + 3 * (hang - 4), link.localPosition.z);
        }
        else
        {
            ms.transform.localPosition = link.localPosition;
        }

        if (_sender != null)
        {
            name_link _b = new name_link();
            _b.type = change_type(_ChatType);
            _b.sender_info = _sender;
            _b.pos = ms.transform.localPosition;
            Dictionary<int, name_link> list_link = type_to_list(_b.type);
            if (list_link.Count > _System.chatDate.max_num)
            {
                list_link.Remove(list_link.Keys.Min());
            }
            list_link.Add(++_System.chatDate.mes_num, _b);
        }
        delete_link();
        instance_link(_ChatType);
    }
    /// <summary>
    /// Redraws each stored link of the channel that has a sender. It clones the template under
    /// Print, places the copy at the saved pos and hands the record to its link_click.
    /// </summary>
    public void instance_link(Chat_Type _ChatType)
    {

        link_type name = change_type(_ChatType);
        Dictionary<int, name_link> list = type_to_list(name);
        foreach (int ja in list.Keys)
        {
            if (list[ja].type == name)
            {
                if (list[ja].sender_info == null)
                {
                    continue;
                }
                GameObject ms = Instantiate(link.gameObject) as GameObject;
                ms.transform.parent = transform.FindChild("Print");
                // Copies are named after the link_type, such as world_name.
                ms.transform.name = change_type(_ChatType).ToString();
                ms.transform.localPosition = list[ja].pos;
                ms.transform.localScale = link.localScale;
                link_click _link_click = ms.transform.GetComponent<link_click>();
                _link_click.setinfo(list[ja]);
                set_xian_type(_ChatType, list[ja].sender_info.name, list[ja].sender_info.own_mes, ms.transform, list[ja].pos);
                ms.transform.GetComponent<link_click>().setinfo(list[ja]);
            }
        }

    }
    void set_xian_type(Chat_Type _ChatType, string name, bool own,Transform _tran,Vector3 pos)
    {
        // Underline length follows the name's byte count under Encoding.Default, plus one extra
        // underscore per five bytes. For example, 10 bytes give 12 underscores after the channel
        // prefix.
        int length = Encoding.Default.GetBytes(name).Length;
        string xian = string.Empty;
        switch (_ChatType)
        {
            case Chat_Type.world:
                xian = orange + "____";
                break;
            case Chat_Type.legion:
                xian = orange + "_";
                break;
            case Chat_Type.Private:
                xian = pink + "______";
                if (own)
                {
                    // Private links are pinned to fixed x values, -397 for own lines and -444
                    // otherwise, keeping only the stored y.
                    _tran.localPosition = new Vector3(-397 , pos.y, pos.z);
                }
                else
                {
                    _tran.localPosition = new Vector3(-444, pos.y, pos.z);
                }
                break;
        }
        int space = 0;
        space = length / 5;
        for (int i = 0; i < length+space; i++)
        {
            xian += "_";
        }
        _tran.GetComponent<UILabel>().text = xian;
        // The collider takes the label's relativeSize and is centred at half its width, so it
        // spans from the object's origin to the end of the underline.
        Vector2 a = _tran.GetComponent<UILabel>().relativeSize;
        BoxCollider box = _tran.GetComponent<BoxCollider>();
        box.size = new Vector3(a.x,a.y,1);
        box.center = new Vector3(a.x / 2, -0.5f, 0);
    }

    void debug_list()
    {
        foreach (int j in _System.chatDate.link_list.Keys)
        {
        }
    }
    /// <summary>
    /// Moves every stored link of the channel up 31 units per row of the new line; e.g. hang 2
    /// lifts each by 62.
    /// </summary>
    void link_move(int hang,Chat_Type _ChatType)
    {
        link_type name = change_type(_ChatType);
        Dictionary<int, name_link> list = type_to_list(name);
        foreach (name_link _name in list.Values)
        {
            if (_name.type == name)
            {
                _name.pos = new Vector3(_name.pos.x, _name.pos.y + 31 * hang, _name.pos.z);
            }
        }
    }
    /// <summary>
    /// Clears the printed links and returns true in every case.
    /// </summary>
    public bool delete_link()
    {
        Transform _parents = transform.FindChild("Print");
        for (int i = 0; i < _parents.GetChildCount(); i++)
        {
            Transform text = _parents.GetChild(i);
            UISystemManager.uiManager.DestroyResources(text.gameObject);
        }
        return true;
    }
    /// <summary>
    /// system, world and any unlisted type all map to world_name.
    /// </summary>
    link_type change_type(Chat_Type _ChatType)
    {
        switch (_ChatType)
        {
            case Chat_Type.system:
            case Chat_Type.world:
                return link_type.world_name;
            case Chat_Type.legion:
                return link_type.legion_name;
            case Chat_Type.Private:
                return link_type.private_name;
            default:
                return link_type.world_name;
        }
    }
}
/// <summary>
/// Position and sender of one clickable name; sender_info starts as an empty sender, not null.
/// </summary>
public class name_link
{
    public link_type type;
    public sender sender_info = new sender();
    public Vector3 pos;

    public name_link()
    {
    }
}
/// <summary>
/// One stored message; sender_info stays null for system lines.
/// </summary>
public class chat_mesage
{
    public string mes;
    public sender sender_info = null;
}
/// <summary>
/// Sender data copied from a push. own_mes marks the player's own private line, and admins carry
/// vip_level 10000.
/// </summary>
public class sender
{
    public bool own_mes = false;
    public int userid;
    public string account;
    public int roleid;
    public string name;
    public string sexal;
    public string contry;
    public string userAccount;
    public int userroleId;
    public string legion;
    public int vip_level;
}
