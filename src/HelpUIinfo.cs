/*
 * Writes text into the tip label of a help or enrollment panel. SetListInfo puts each string on
 * its own line under a localized title. The two SetRegistrationTypeInfo overloads build the same
 * layout from war or resource-war enrollment data: a header with the enrolled count over the
 * legion member count, the enrolled names joined by full-width commas, then the same for members
 * not enrolled, and the title set to the serialized registration text.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class HelpUIinfo : MonoBehaviour
{
    [SerializeField]
    private string welfare;//额外福利
    [SerializeField]
    private string registration;//报名情况
    [SerializeField]
    private UILabel title;//标题
    [SerializeField]
    private string RegisteredMembers;//已报名
    [SerializeField]
    private string NotRegisteredMembers;//未报名
    



    public void SetListInfo(List<string> _list)
    {

        // Every item, the last included, ends with a newline; an empty list clears the label text.
        string str = string.Empty;
        for (int i = 0, imax = _list.Count; i < imax; i++)
        {
            str += _list[i].ToString() + "\n";

        }
        transform.FindChild("tip").GetComponent<UILabel>().text = str;
       if (title!=null)title.text=MutliLanguage.GetText("legion_upreade_fuli_title");
    }

    public void SetRegistrationTypeInfo(ArmywarManager.WarEnrollInfo war)
    {
        // Null data leaves the label and title untouched.
        if (war==null)return;
        var _enroll=war.enroll;
        int _enrollCount=_enroll.Count;
        string str=string.Empty;
        //显示已经报名的成员；
        str += MutliLanguage.GetText("legion_war_text_check_member_have_sign_up")+"   （" + _enrollCount.ToString() + "/" + war.legionMemberCount.ToString() + ")"+"\n";
        // A comma goes before every name but the first. Example: A and B enrolled out of 3 members
        // gives a header ending in 2/3, then A，B on the next line.
        for (int i = 0; i < _enrollCount; i++)
        {
            if (i > 0)
            {
                str += "，";
            }
            str += _enroll[i].ToString();
        }
        var unEnroll=war.unEnroll;
        int unEnrollCount=unEnroll.Count;
        str+="\n";
        //显示未报名的成员；
        str += MutliLanguage.GetText("legion_war_text_check_member_havent_sign_up") + "   (" + unEnrollCount.ToString() + "/" + war.legionMemberCount.ToString() + ")"+"\n";
        for (int j = 0; j < unEnrollCount; j++)
        {
            if (j > 0)
            {
                str += "，";
            }
            Debug.Log(war.unEnroll[j].ToString());
            str += war.unEnroll[j].ToString();
        }
        transform.FindChild("tip").GetComponent<UILabel>().text = str;
        if (title != null) title.text = registration;
    }

    public void SetRegistrationTypeInfo(LegionResourceWarManager.WarEnrollInfo war)
    {
        // Same steps and text as the overload above; only the input type differs.
        if (war == null) return;
        var _enroll = war.enroll;
        int _enrollCount = _enroll.Count;
        string str = string.Empty;
        //显示已经报名的成员；
        str += MutliLanguage.GetText("legion_war_text_check_member_have_sign_up") + "   （" + _enrollCount.ToString() + "/" + war.legionMemberCount.ToString() + ")" + "\n";
        for (int i = 0; i < _enrollCount; i++)
        {
            if (i > 0)
            {
                str += "，";
            }
            str += _enroll[i].ToString();
        }
        var unEnroll = war.unEnroll;
        int unEnrollCount = unEnroll.Count;
        str += "\n";
        //显示未报名的成员；
        str += MutliLanguage.GetText("legion_war_text_check_member_havent_sign_up") + "   (" + unEnrollCount.ToString() + "/" + war.legionMemberCount.ToString() + ")" + "\n";
        for (int j = 0; j < unEnrollCount; j++)
        {
            if (j > 0)
            {
                str += "，";
            }
            Debug.Log(war.unEnroll[j].ToString());
            str += war.unEnroll[j].ToString();
        }
        transform.FindChild("tip").GetComponent<UILabel>().text = str;
        if (title != null) title.text = registration;
    }

}
