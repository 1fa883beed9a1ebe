/*
 * Wraps the Facebook Unity SDK for the game: initialization, login, feed sharing, page-like
 * checks, profile and invitable-friend queries, and avatar requests. Public F_/FB_ methods start
 * SDK calls and store a completion delegate in a field. The SDK later calls a private callback,
 * which writes results into m_ControlMgr's databases, invokes the stored delegate or sends an
 * EM_GAMEEVENT. Init, nickname and friend requests also raise a start flag. While a flag is up,
 * Update adds frame time to the shared m_FBCount and ends the wait once five seconds pass.
 * Whichever comes first, the callback or the timeout, clears the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Xml;

public class FBHelper:ViewBase
{
    public bool V_IsInitSuccess;

    /// <summary>
    /// Seconds elapsed for the pending timed request. The init, nickname and friend checks all add
    /// to this one counter, and each method that starts one of those requests resets it to zero.
    /// </summary>
    private float m_FBCount = 0;

    /// <summary>
    /// Limit in seconds compared against m_FBCount; at about 0.0167 s per frame, roughly 300 frames
    /// pass before a timeout fires.
    /// </summary>
    private float m_FBTimeOut = 5;
    /// <summary>
    /// Set while an init, nickname or friend request awaits its callback; Update counts time only
    /// while one of these is true.
    /// </summary>
    private bool m_StartInit;
    private bool m_StartNick;
    private bool m_StartFriend;

    NetManager.RequestCallbackStringTable InitCompleteCallBack;//初始化回调
    NetManager.RequestCallbackStringTable LoginCompleteCallBack;//登录回调
    /// <summary>
    /// Sent as the EndShare event argument. F_SendFeed sets 1 for a level-up share outside the
    /// shop, and 3 or 4 for a race share in or out of the shop. Otherwise it keeps its previous
    /// value, starting at 0.
    /// </summary>
    private int m_ReturnType;

    /// <summary>
    /// Read by SendFeedCallback to decide whether a successful share asks the server for the share
    /// reward.
    /// </summary>
    private bool m_IfFeedBonus;

    NetManager.RequestCallbackStringTable NickNameCompleteCallBack;//获取用户昵称回调

    /// <summary>
    /// Reused for every share-reward reply; each LoadXml replaces the previous content.
    /// </summary>
    XmlDocument m_xmlDoc = new XmlDocument();

    /// <summary>
    /// Selects the feed icon file: 0 gives feedicon.png and any other value n gives
    /// feedicon{n}.png, so the default 1 gives feedicon1.png.
    /// </summary>
    public int FeedPicIndex = 1;


	/// <summary>
	/// Runs the three timeout checks every frame. When several requests are pending, each check
	/// adds the frame time to the same m_FBCount.
	/// </summary>
	void  Update()
	{
        CheckInitIsTimeOut();
        CheckNickIsTimeOut();
        CheckFriendIsTimeOut();
	}

    public void FB_CallFBInit(NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        InitCompleteCallBack = CompleteCallBack;
        // Set before the SDK call, so a synchronous OnInitComplete clears it and no timeout follows.
        m_FBCount = 0;
        m_StartInit = true;
        // Any exception from the SDK is swallowed here. m_StartInit stays true, so
        // CheckInitIsTimeOut still invokes the callback after five seconds, with V_IsInitSuccess
        // false.
        try
        {
            if (!FB.IsInitialized)
            {
                FB.Init(OnInitComplete, OnHideUnity);
            }
            else
            {
                // An already initialized SDK completes at once, which clears m_StartInit before
                // any frame can count toward the timeout.
                OnInitComplete();
            }
        }
        catch
        {

        }
    }

    private void OnInitComplete()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
        Debug.Log("初始化fb完成,用户是否登录：" + FB.IsLoggedIn);

        // V_IsInitSuccess here records that the SDK answered, whether or not it initialized; only
        // the timeout path sets it false. Both paths invoke the callback with an empty string.
        m_StartInit = false;
        V_IsInitSuccess = true;
        if (InitCompleteCallBack != null)
        {
            InitCompleteCallBack.Invoke(string.Empty);
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // Clears the init wait without invoking InitCompleteCallBack, so if this arrives before
        // OnInitComplete, no timeout call follows.
        m_StartInit = false;
    }

    /// <summary>
    /// m_FBCount is reset when a timed request starts, so leftover time does not carry into the
    /// next request that is timed.
    /// </summary>
    void CheckInitIsTimeOut()
    {
        if (m_StartInit)
        {
            m_FBCount += Time.deltaTime;
            if (m_FBCount >= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartInit = false;
                V_IsInitSuccess = false;
                if (InitCompleteCallBack != null)
                {
                    InitCompleteCallBack.Invoke(string.Empty);
                }
            }
        }
    }


    /// <summary>
    /// Stores the callback for IfIsLogin and asks for the public_profile and email read
    /// permissions; the reply arrives in LoginCallback.
    /// </summary>
    public void FB_CallFBLogin(NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        LoginCompleteCallBack = CompleteCallBack;

        List<string> permissions = new List<string>() { "public_profile", "email" }; 
        FB.LogInWithReadPermissions(permissions, LoginCallback); 

    }

    /// <summary>
    /// Logs the user id and each granted permission, then hands off to IfIsLogin. A failed or
    /// cancelled login only logs, so LoginCompleteCallBack is not invoked in that case.
    /// </summary>
    private void LoginCallback(ILoginResult result) 
    { 
        if (FB.IsLoggedIn)
        { 
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
            IfIsLogin();
        } 
        else 
        { 
            Debug.Log("User cancelled login");
        } 
    }

    private void IfIsLogin()//判断登录状态,登录成功
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("登录成功，获得玩家信息");
            // With no callback supplied, the login is handled here: the Facebook user id is saved
            // to the settings and level databases, loaded resource packs are cleared, and the
            // UserLogin scene is loaded.
            if (LoginCompleteCallBack == null)
            {
                m_ControlMgr.m_DBMgr.m_SettingDB.F_FBUserLogin(true, AccessToken.CurrentAccessToken.UserId);
			    m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount = AccessToken.CurrentAccessToken.UserId;
                m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin = true;
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("UserLogin");
            }
            else
            {
                LoginCompleteCallBack.Invoke(string.Empty);
            }
        }
    }

    /// <summary>
    /// facebook分享
    /// </summary>
    /// <param name="style"></param>
    /// <param name="IfShop"></param>
    /// <param name="ifFeedBonus"></param>
    public void F_SendFeed(EM_ShareStyle style, bool IfShop, bool ifFeedBonus)
    {
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        Debug.Log("F_SendFeed");
        m_IfFeedBonus = ifFeedBonus;
        string title = string.Empty;
        string body = string.Empty;
        string caption = string.Empty;
        // The icon address is built from the version id and FeedPicIndex; see FeedPicIndex for the
        // file names.
        string reciveIcon = "http://c.slotsfeed.example/fbimgs/"+m_ControlMgr.m_PhoneHelper.m_CheckVerId+"/feedicon.png";
        if (this.FeedPicIndex != 0)
	    {
            reciveIcon = "http://c.slotsfeed.example/fbimgs/" + m_ControlMgr.m_PhoneHelper.m_CheckVerId + "/feedicon" + FeedPicIndex.ToString() + ".png";
	    }

        string userName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
        string userLevel = m_ControlMgr.m_DBMgr.m_LvDB.V_Level.ToString();
        // "n0" formats the win with group separators and no decimals, so 1234567 becomes 1,234,567
        // under an en-US culture.
        string userWin = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin.ToString("n0");

        string raceReward = string.Empty;
        string raceRank = string.Empty;
        string appname = m_ControlMgr.m_PhoneHelper.m_GameName;
        // Each style takes a caption and two format templates by string id. Same5 leaves
        // m_ReturnType unchanged, and any other style shares with empty texts.
        switch (style)
        {
            case EM_ShareStyle.LevelUp:
                caption = m_ControlMgr.m_DBMgr.F_GetStrById(40003);
                title = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40004), userName, userLevel, appname);
                body = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40005), userName, userLevel, appname);
                if (IfShop==false)
                {
                    m_ReturnType = 1;
                }
                break;
            case EM_ShareStyle.Same5:
                caption = m_ControlMgr.m_DBMgr.F_GetStrById(40000);
                title = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40001), userName, userWin, appname);
                body = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40002), userName, appname);
                break;
            case EM_ShareStyle.WinRace:
                raceReward = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward;
                raceRank = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank.ToString();
                caption = m_ControlMgr.m_DBMgr.F_GetStrById(40006);
                title = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40007),userName, raceReward, raceRank, appname);
                body = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(40008), userName, raceReward, appname);
			
                if (IfShop)//在商店
                {
                    m_ReturnType = 3;
                }
                else
                {
                    m_ReturnType = 4;
                }
                break;
            default:
                break;
        }
        // Appending the current tick count makes each share link distinct. The share result is
        // delivered later to SendFeedCallback, so the log line below runs before it.
        FB.FeedShare(string.Empty, new Uri(m_ControlMgr.m_PhoneHelper.m_FeedAdd + "&tc=" + System.DateTime.Now.Ticks), caption, title, body, new Uri(reciveIcon), string.Empty, SendFeedCallback);
        Debug.Log("FB分享分享成功~~~~"+reciveIcon);
    }

    /// <summary>
    /// 回调处理
    /// </summary>
    /// <param name="result"></param>
    private void SendFeedCallback(IShareResult result)
    {
        // The reward request goes out only when the share was neither cancelled nor failed and
        // carried no PostId; a reply with a PostId is only logged. EndShare is sent on every path.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
        }
        else
        {
            Debug.Log("ShareLink success!");
            if (m_IfFeedBonus)
            {
                NetManager.RequestCallbackStringTable tmp = FbShare_CallBack;
                m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getFBShare", null, tmp, false);
            }
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndShare, m_ReturnType.ToString());//分享结束
    }

    /// <summary>
    /// 请求FB成就记录
    /// </summary>
    /// <param name="xml"></param>
    void FbShare_CallBack(string xml)
    {
        // Expects a root/result node whose flag attribute is 1 for success; any other flag or a
        // missing node is logged as failure.
        m_xmlDoc.LoadXml(xml);
        XmlNode xn1 = m_xmlDoc.SelectSingleNode("root/result");
        if (xn1 != null)
        {
            int flag = int.Parse(xn1.Attributes["flag"].Value);
            if (flag == 1)
            {
                Debug.Log("上传成就成功");
            }
            else
            {
                Debug.Log("上传成就失败");
            }
        }
        else
        {
            Debug.Log("上传成就失败");
        }
    }


    /// <summary>
    /// Queries the player's liked pages; the reply goes to SeachLikeCallback and then CheckIsLike.
    /// The social-track call runs right away, before the reply.
    /// </summary>
    public void F_CheckIsLike()
    {
        FB.API("me/likes", HttpMethod.GET, SeachLikeCallback);
        m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "like", "socil_invite");
    }

    /// <summary>
    /// 查找游戏主页是否被点like
    /// </summary>
    /// <param name="result"></param>
    void SeachLikeCallback(IGraphResult result)
    {
        if (result.Error == null)
        {
            CheckIsLike(result.RawResult);
        }
        else
        {
            Debug.Log("登录回调后错误，错误信息为：" + result.Error + "\n");
        }
    }

    /// <summary>
    /// 判断并发送请求
    /// </summary>
    void CheckIsLike(string json)
    {
        // Reads the data array of liked pages; a reply without a data key leaves the list empty,
        // so no bonus is requested.
        var dict = (Dictionary<string, object>)Json.Deserialize(json); 
        object outvalue; 
        List<object> data = new List<object>(); 
        if (dict.TryGetValue("data", out outvalue)) 
        { 
            data = (List<object>)outvalue;
        }
        string name = string.Empty;
        // Page names lose their spaces and are lowercased before comparing with the lowercased
        // game name, so a page named "Lucky Slots" matches a game name of "LuckySlots". Each
        // matching entry triggers its own bonus request.
        string gameName = m_ControlMgr.m_PhoneHelper.m_GameName.ToLower(); 
        for (int i = 0; i < data.Count; i++) 
        {
            dict = (Dictionary<string, object>)data[i];
            name = (string)dict["name"];
            name = name.Replace(" ", string.Empty);
            name = name.ToLower();
            if (name == gameName)
            {
                Debug.Log("发现已经like,发送请求增加金币");
                m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserFBLikeBonus();
            }
        } 
    }


    void Invite_Callback(IGraphResult result)
    {
        Debug.LogError("Friend_Callback");
        // Only a reply that arrives while m_StartFriend is set is used. After a timeout has
        // cleared the flag, the reply is ignored, because the timeout already sent
        // GetFBFriendNotOK.
        if (m_StartFriend)
        {
            m_StartFriend = false;
            if (result.Error != null)
            {
                Debug.Log("收到好友信息返回错误信息：" + result.Error);
                m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = null;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK);
            }
            else
            {
                Debug.Log("收到好友信息返回信息：" + result.RawResult);
                m_ControlMgr.m_DBMgr.m_LvDB.V_Friend = InviteJson(result.RawResult);
                Debug.Log("玩家好友数量为："+m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count);
                // An empty friend list reports GetFBFriendNotOK, the same as an error.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Friend.Count>0)
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendOK);
                }
                else
                {
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK);
                }
            }
        }
    }
    /// <summary>
    /// Maps each friend id to a two-item list, name then picture URL, read from
    /// invitable_friends.data[i].picture.data.url. A reply without invitable_friends yields an
    /// empty map, and a repeated id makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, List<string>> InviteJson(string json) 
    {
        Dictionary<string, List<string>> result = new Dictionary<string,List<string>>();
        string ID = string.Empty; 
        string name = string.Empty; 
        string url = string.Empty; 
        var dict = (Dictionary<string, object>)Json.Deserialize(json); 
        object outvalue; 
        List<object> data = new List<object>(); 
        if (dict.TryGetValue("invitable_friends", out outvalue)) 
        {
            Debug.LogError("第一次输出：");
            data = (List<object>)((Dictionary<string, object>)outvalue)["data"]; 
        }
        Debug.LogError("NUM:"+data.Count);
        for (int i = 0; i < data.Count; i++)
        {
            List<string> playerInfo = new List<string>(); 
            dict = (Dictionary<string, object>)data[i]; 
            ID = (string)dict["id"]; 
            name = (string)dict["name"];
            playerInfo.Add(name);
            dict = (Dictionary<string, object>)dict["picture"]; 
            dict = (Dictionary<string, object>)dict["data"]; 
            url = (string)dict["url"];
            playerInfo.Add(url); 
            result.Add(ID, playerInfo); 
        } 
        return result; 
    }

    /// <summary>
    /// Starts the nickname wait and asks the Graph API for the profile fields; JustMe_Callback or
    /// CheckNickIsTimeOut then invokes CompleteCallBack.
    /// </summary>
    public void FB_GetUserNickNameAndFriend(NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        m_FBCount = 0;
        m_StartNick = true;
        NickNameCompleteCallBack = CompleteCallBack;
        FB.API("me?fields=id,cover,name,first_name,last_name,age_range,link,gender,locale,picture,timezone,updated_time,verified,email", HttpMethod.GET, JustMe_Callback);//获取用户昵称
    }

    /// <summary>
    /// Starts the friend wait. The result comes as a GetFBFriendOK or GetFBFriendNotOK event rather
    /// than through a callback.
    /// </summary>
    public void FB_GetUserFriend()
    {
        Debug.LogError("FB_GetUserFriend");
        m_FBCount = 0;
        m_StartFriend = true;
        FB.API("me?fields=invitable_friends", HttpMethod.GET, Invite_Callback);//获取可以邀请的的好友信息
    }

    /// <summary>
    /// A reply that arrives after the timeout still updates the nickname but does not invoke the
    /// callback a second time.
    /// </summary>
    void JustMe_Callback(IGraphResult result)
    {
        bool wasPending = m_StartNick;
        m_StartNick = false;
        if (result.Error != null)
        {
            Debug.Log("收到个人信息返回错误信息：" + result.Error);
            // On error, the nickname falls back to the last one saved in the settings database and
            // the head-image address is cleared.
            m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName;
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress = string.Empty;
        }
        else
        {
            Debug.Log("收到个人信息返回信息：" + result.RawResult);
            // On success, the first word of the name becomes the nickname, or "0" if there is
            // none. It is saved back to settings, and the whole raw reply is stored as the
            // head-image address.
            Dictionary<string, string> dict = NickNameJSON(result.RawResult);
            if (dict != null)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = dict["name"];
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName = "0";
            }
            m_ControlMgr.m_DBMgr.m_SettingDB.V_FBNickName = m_ControlMgr.m_DBMgr.m_LvDB.V_UserNickName;
            m_ControlMgr.m_DBMgr.m_LvDB.V_FBHeadImgAddress = result.RawResult;
        }
        if (wasPending && NickNameCompleteCallBack != null)
        {
            NickNameCompleteCallBack.Invoke(string.Empty);
        }
    }

    /// <summary>
    /// Maps each entry of friends.data from id to first_name. A reply without a friends key gives
    /// an empty map, and a repeated id makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, string> FriendJson(string json)
    {
        //解析由FB返回的json数据
        var dict = (Dictionary<string, object>)Json.Deserialize(json);
        object outvalue;
        List<object> data = new List<object>();
        //得到friends中data的值 
        if (dict.TryGetValue("friends", out outvalue))
        {
            data = (List<object>)((Dictionary<string, object>)outvalue)["data"];
        }
        //用来保存返回的好友信息的变量 
        Dictionary<string, string> result = new Dictionary<string, string>();
        string id = string.Empty;
        string name = string.Empty;
        for (int i = 0; i < data.Count; i++)
        {
            dict = (Dictionary<string, object>)data[i];
            id = (string)dict["id"];
            name = (string)dict["first_name"];
            Debug.LogError(id);
            Debug.LogError(name);
            result.Add(id, name);
        }
        return result;
    }


    /// <summary>
    /// Returns only the first space-separated word of name, so "  Ann Lee " gives "Ann"; a missing
    /// or blank name returns null.
    /// </summary>
    private Dictionary<string, string> NickNameJSON(string response)
    {
        var dict = Json.Deserialize(response) as Dictionary<string, object>;
        object val;
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (dict.TryGetValue("name", out val))
        {
            string[] newString = ((string)val).Trim().Split(' ');
            if (newString[0] == string.Empty)
            {
                return null;
            }
            else
            {
                result["name"] = newString[0];
                return result;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Unlike the init timeout, this invokes the nickname callback with the same empty string a
    /// reply would, and leaves the nickname fields untouched.
    /// </summary>
    private void CheckNickIsTimeOut()
    {
        if (m_StartNick)
        {
            m_FBCount += Time.deltaTime;
            if (m_FBCount >= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartNick = false;
                if (NickNameCompleteCallBack != null)
                {
                    NickNameCompleteCallBack.Invoke(string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Sends GetFBFriendNotOK on timeout and leaves V_Friend as it was.
    /// </summary>
    private void CheckFriendIsTimeOut()
    {
        if (m_StartFriend)
        {
            m_FBCount += Time.deltaTime;
            if (m_FBCount >= m_FBTimeOut)
            {
                m_FBCount = 0;
                m_StartFriend = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetFBFriendNotOK);
        
            }
        }
    }


   /// <summary>
   /// Requests the avatar at size by size pixels; the reply is only logged in Picture_Callback.
   /// </summary>
   public void FB_GetUserHeadPic(string FBId,int size,NetManager.RequestCallbackStringTable CompleteCallBack)
    {
        string FacebookID = GetPictureURL(FBId,size, size);
        FB.API(FacebookID, HttpMethod.GET, Picture_Callback);//获取头像
    }

    void Picture_Callback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
        }
        else
        {
            Debug.Log("头像加载完成");
        }
    }

    /// <summary>
    /// 通过ID生成FB头像URL地址
    /// </summary>
    /// <param name="facebookID"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    { 
        // Builds a relative Graph path. With facebookID "123" and width and height 50 it returns
        // "/123/picture?g&width=50&height=50"; with no options it returns only "/123/picture".
        string url = string.Format("/{0}/picture", facebookID); 
        string query = width != null ? "&width=" + width.ToString() : ""; 
        query += height != null ? "&height=" + height.ToString() : ""; 
        query += type != null ? "&type=" + type : ""; 
        if (query != "") 
        {
            url += "?g" + query;
        }
        return url; 
    }


    /// <summary>
    /// FB类
    /// </summary>
    public class picture
    {
        public string is_silhouette;
        public string url;
    }

    /// <summary>
    /// Plain holder for an invitable friend: id, name, and a picture with url and is_silhouette.
    /// </summary>
    public class invitable_friends
    {
        public string id;
        public string name;
        public picture data;
    }

}
