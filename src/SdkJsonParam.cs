/// <summary>
/// Groups one nested holder type per login provider, each carrying the credential values that
/// provider's login needs, such as tokens, session or user ids, timestamps and signatures. The
/// types hold only public fields with no behavior or validation, so any field left unset stays
/// null, or 0 for the int fields.
/// </summary>
public class SdkJsonParam
{
    /// <summary>
    /// This is the only holder with int fields, so an unset isQuickGame or time reads as 0 and
    /// cannot be told apart from an explicit 0.
    /// </summary>
    public class SelsarenLoginParam
    {
        public string userName;
        public string password;
        public int isQuickGame;
        public int time;
    }

    public class VelneviaLoginParam
    {
        public string velneViaId;
        public string token;
    }

    public class UcLoginParam
    {
        public string sid;
    }

    public class DcnLoginParam
    {
        public string token;
        public string mid;
    }

    public class V91LoginParam
    {
        public string sessionId;
        public string uin;
    }

    public class MiLoginParam
    {
        public string uid;
        public string session;
    }

    public class LeDouParam
    {
        public string openId;
        public string session_id;
    }

    /// <summary>
    /// Port and timestamp are kept as strings, so any numeric parsing or range check falls to the
    /// code that reads them.
    /// </summary>
    public class CwLoginParam
    {
        public string openId;
        //userId, 用户编号
        public string ip;
        //鉴权服务器IP
        public string port;
        //鉴权服务器端口
        public string timestamp;
        //Unix时间戳
        public string sign;
    }

    /// <summary>
    /// The field set matches AnZhiLoginParam exactly, but the two stay separate types, so one
    /// cannot be passed where the other is expected.
    /// </summary>
    public class EgameLoginParam
    {
        public string userAccount;
        /// <summary>
        /// Here time is a string, unlike the int time in SelsarenLoginParam.
        /// </summary>
        public string time;
        public string sign;
    }

    public class CmgeLoginParam
    {
        public string userId;
        public string timestamp;
        public string sign;
    }

    /// <summary>
    /// This has the same three fields as K3WanIOSLoginParam but is a distinct type.
    /// </summary>
    public class ObsaliaLoginParam
    {
        public string uuid;
        public string sign;
        public string timestamp;
    }


    public class AnZhiLoginParam
    {
        public string userAccount;
        public string time;
        public string sign;
    }

    public class GGGLoginParam
    {
        public string sid;
    }

    public class BaoRuanLoginParam
    {
        public string token;
    }

    public class WanDouJiaSdkLoginParam
    {
        public string token;
        public string uid;
    }

    public class DuoKuSdkLoginParam {
        public string sessionid;
        public string uid;
    }


    public class JiFengLoginParams
    {
        public string token;
        public string uid;
    }

    public class LenovoLoginParam
    {
        public string st;
    }

    public class SuishouwanLoginParam
    {
        public string id;
    }

    public class CaiXuLoginParam
    {
        public string sid;
    }

    public class MBGLoginParam
    {
        public string uid;
    }

    /// <summary>
    /// Unlike its siblings this is a struct, so assigning or passing it copies the value, and a
    /// default instance has a null uid rather than being null itself.
    /// </summary>
    public struct qihu360Param
    {
        public string uid;
    }


    public class K3WanLoginParam
    {
        public string authorization_code;
    }

    public class K3WanIOSLoginParam
    {
        public string uuid;
        public string sign;
        public string timestamp;
    }

    public class PPIOSLoginParam
    {
        public string token;
        public string uid;
    }

}
