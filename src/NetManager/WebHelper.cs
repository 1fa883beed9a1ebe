/*
 * Sends form posts and GET requests to the game server through Unity's WWW, waits on them with
 * polling timeouts, and passes each callback either the reply text or "<root></root>". Posts made
 * with F_PostInfoGetResult run one at a time. They are enqueued, StartQueue sends the head when
 * the queue is idle, and the finally block in PostInfo marks the queue idle and starts the next
 * post. F_PostInfoGetResultFirst skips the queue. Replies are parsed as XML, and an error element
 * or an unreadable reply goes to HandleErrInfo, which shows alerts. The not-enough-money error
 * also caches shop and ad settings that the alert callbacks read later.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
#region 向php服务器发送请求
namespace NetManager
{
    public class WebHelper : ViewBase
    {
        /// <summary>
        /// Counts lost-connection errors in HandleErrInfo and is reset to 0 by each reply that
        /// parses without an error element.
        /// </summary>
        private int m_TimeOutCount = 0;
        private int m_TryMaxCount = 0;
        private string m_ServerAdd = "http://c.slot-server.example/slot/";
        /// <summary>
        /// Timeouts are in DateTime ticks of 100 ns: 20 * 10,000,000 ticks is 20 seconds, and
        /// m_TimeOutReload below is 50 seconds.
        /// </summary>
        private long m_TimeOutWait = 20 * 10000000;
        private long m_TimeOutReload = 50 * 10000000;
        /// <summary>
        /// These three fields are refreshed from the settings database on each not-enough-money
        /// reply, and the alert callbacks read them later, so they always hold the values from the
        /// most recent such reply.
        /// </summary>
        private int m_notEnoughId = 0;
        public int m_ifShop = 0;
        private bool m_IfAd = false;
        /// <summary>
        /// While this is false, the ignore list below is never consulted and every post is sent.
        /// </summary>
        private bool enableIgnore = false;

        public string V_WebUrl
        {
            set { m_ServerAdd = value; }
        }
        private string m_SendCoinStr = string.Empty;
        public string V_SendCoinStr
        {
            get {  return m_SendCoinStr; }
            set { m_SendCoinStr = value; }
        }
        private bool m_IfDisconnect = false;
        public bool V_IfDisconnect
        {
            set { m_IfDisconnect = value; }
        }

        /// <summary>
        /// With the check enabled, a URL containing any of these substrings is answered with
        /// "&lt;root&gt;&lt;/root&gt;" without being sent.
        /// </summary>
        private static string[] ignoreArray = new string[]{
            "getAmazonPayVerify",
            "getPiggyPay",
            "tourSpinPay",
            "getMegaSpinPay",
            "getPayVerify"
        };

        public Queue<PostQueueInfo> ListQueue = new Queue<PostQueueInfo>();
        /// <summary>
        /// Set to false by StartQueue, and set back to true only in the finally block of PostInfo
        /// for a non-zero index.
        /// </summary>
        bool PostQueueIdle = true;
        /// <summary>
        /// Only enqueues; nothing is sent until StartQueue runs.
        /// </summary>
        public void AddPostQueue(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun,
                bool NetLostAlert , int index)
        {
            PostQueueInfo post = new PostQueueInfo();
            post.ActionName = ActionName;
            post.Parameter = Parameter;
            post.callBackFun = callBackFun;
            post.NetLostAlert = NetLostAlert;
            post.index = index;
            ListQueue.Enqueue(post);
        }
        /// <summary>
        /// Dequeue throws on an empty queue, so this relies on StartQueue checking the count first.
        /// </summary>
        void ScanQueue()
        {
            PostQueueInfo post = ListQueue.Dequeue();
            F_PostInfoToUrlGetResult(m_ServerAdd , post.ActionName, post.Parameter, post.callBackFun, post.NetLostAlert, post.index);
        }
        /// <summary>
        /// Starts at most one post. It returns if a post is already in flight or nothing is
        /// waiting, and otherwise marks the queue busy and sends the head.
        /// </summary>
        void StartQueue()
        {
            if (!PostQueueIdle)
                return;
            if (ListQueue.Count > 0)
            {
                try
                {
                    PostQueueIdle = false;
                    ScanQueue();
                }
                catch (Exception ex)
                {
                    Debug.LogError("执行队列出错了：" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Sends at once with index 0, outside the queue, so it can run alongside a queued post and
        /// never releases or advances the queue.
        /// </summary>
        public void F_PostInfoGetResultFirst(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun = null, bool NetLostAlert = false)
        {
            StartCoroutine(PostInfo(ActionName, Parameter, callBackFun, NetLostAlert,0));
        }
        /// <summary>
        /// Sequence number for queued posts. It is incremented before use, so the first queued post
        /// gets 1, while direct posts use 0.
        /// </summary>
        int i = 0;
        public void F_PostInfoGetResult(string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun = null, bool NetLostAlert = false)
        {
            i++;
            AddPostQueue(ActionName , Parameter , callBackFun , NetLostAlert, i);
            StartQueue();
        }
        /// <summary>
        /// The address is m_ServerAdd with ActionName appended directly, so the base must end with
        /// its own separator.
        /// </summary>
        public void F_PostInfoToUrlGetResult(string url,string ActionName, Hashtable Parameter, RequestCallbackStringTable callBackFun,bool NetLostAlert , int index)
        {
            StartCoroutine(PostInfo(m_ServerAdd + ActionName, Parameter, callBackFun,NetLostAlert,index));
        }

        /// <summary>
        /// The callback is called with either the reply text or "&lt;root&gt;&lt;/root&gt;". The
        /// finally block makes sure it is answered and releases the queue; a callback that threw
        /// on the reply is answered once more with "&lt;root&gt;&lt;/root&gt;".
        /// </summary>
        IEnumerator PostInfo(string url, Hashtable Parameter, RequestCallbackStringTable callBackFun,bool NetLostAlert , int index = 0)
        {
            // Milliseconds (ticks / 10,000), used only for the elapsed-time logs.
            long OutLogTime = DateTime.Now.Ticks / 10000;
            Debug.LogError(index + ":" + OutLogTime + ",网络请求：" + url);
            try
            {
                if (enableIgnore)
                {
                    bool isIgnore = false;
                    for (int i = 0; i < ignoreArray.Length; i++)
                    {
                        string ignoreUrl = ignoreArray[i];
                        if (url.Contains(ignoreUrl))
                        {
                            isIgnore = true;
                            break;
                        }
                    }
                    if (isIgnore)
                    {
                        if (callBackFun != null)
                            callBackFun("<root></root>");
                        yield break;
                    }
                }
                // Each Parameter entry becomes a form field through ToString on its key and value,
                // so a null value throws here. The uuid, id and gameId fields are added after the
                // loop even when Parameter is null.
                WWWForm par = new WWWForm();
                if (Parameter != null)
                {
                    foreach (DictionaryEntry de in Parameter)
                    {
                        par.AddField(de.Key.ToString(), de.Value.ToString());
                    }
                }
                par.AddField("uuid", m_ControlMgr.m_PhoneHelper.F_GetUUID());
                par.AddField("id", m_ControlMgr.m_DBMgr.m_LvDB.V_UserId);
                par.AddField("gameId", m_ControlMgr.m_PhoneHelper.V_GameId);
                // Only the Amazon platform adds the extra f field.
                switch (m_ControlMgr.PlatformType)
                {
                    case EM_PlatformType.Amazon: par.AddField("f", "2"); break;
                    default: break;
                }
                long starttime = DateTime.Now.Ticks;
                WWW PostUrl = new WWW(url, par);

                // For URLs containing "spinr", the start is moved back 150 s. The first check in
                // IsNetTimeOut2, 0.75 s in, then sees 150.75 s, which exceeds the 20 s limit, so
                // such a request that is not finished by then gets "<root></root>".
                if (url.Contains("spinr"))
                {
                    starttime -= 150 * 10000000;
                }

                // Waits until the request finishes or IsNetTimeOut2 gives up; either way the code
                // below decides by PostUrl.isDone.
                yield return StartCoroutine(IsNetTimeOut2(PostUrl, starttime, callBackFun,NetLostAlert));
                // Only direct posts (index 0) trigger the log callback, and only while out-logging
                // is on.
                if (index == 0 && m_ControlMgr.m_DBMgr.OutLogOpen && OutLog.Instance != null)
                {
                    OutLog.Instance.AddLogCallback();
                }
                // Both sides are in milliseconds: m_TimeOutWait / 10,000 is 20,000 ms.
                if (DateTime.Now.Ticks / 10000 - OutLogTime > m_TimeOutWait / 10000)
                {
                    Debug.LogError("**超时**," + index + ":消耗" + (DateTime.Now.Ticks / 10000 - OutLogTime) + "毫秒,网络请求未完成：" + url);

                }
                else
                {
                    Debug.LogError(index + ":消耗时间" + (DateTime.Now.Ticks / 10000 - OutLogTime) + "毫秒,网络请求完成：" + url);
                }
                if (PostUrl.isDone)
                {
                    if (PostUrl.error == null)
                    {
                        // checkErrXml returns true for an error element or an unreadable reply and
                        // has already handled that case itself, so only the placeholder reply is
                        // passed on.
                        if (!checkErrXml(PostUrl.text, PostUrl.url,NetLostAlert))
                        {
                            // A clean reply clears the lost-connection count.
                            m_TimeOutCount = 0;
                            if (callBackFun != null)
                            {
                                callBackFun(PostUrl.text);
                                // Clearing the delegate keeps the finally block from answering a
                                // second time.
                                callBackFun = null;
                            }
                                
                        }
                        else
                        {
                            Debug.LogError(index + ":发现错误信息，需要重组xml，url为：" + url + "\n错误信息为：" + PostUrl.error);
                            if (callBackFun != null)
                            {
                                callBackFun("<root></root>");
                                callBackFun = null;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(index + ":请求发生网络错误，url为：" + url + "\n错误信息为：" + PostUrl.error);
                        // The loading address gets its own tracking event and the reconnect alert
                        // instead of the lost-connection alert.
                        if (PostUrl.url == "http://203.0.113.10/slot/loading2")
                        {
                            m_ControlMgr.m_PhoneHelper.GetEventTrack(PostUrl.error, "Error", "LoadErr", 1);
                            if (NetLostAlert)
                            {
                                HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                            }
                                
                            
                        }
                        else if (NetLostAlert)
                        {
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        }
                        if (callBackFun != null)
                        {
                            callBackFun("<root></root>");
                            callBackFun = null;
                        }
                       
                    }
                }
                else
                {
                    // The request was still unfinished when the timeout wait gave up.
                    if (callBackFun != null)
                    {
                        callBackFun("<root></root>");
                        callBackFun = null;
                    }
                    Debug.LogError("超时跳出");
                }
            }finally
            {
                // Runs on every exit, including the ignore-list yield break and exceptions.
                // PostQueueIdle must be true before StartQueue, or StartQueue returns at once and
                // the queue stalls; the queue goes on before a callback not yet answered gets
                // "<root></root>", so a callback that throws cannot hold it.
                RequestCallbackStringTable pending = callBackFun;
                callBackFun = null;
                if (index != 0)
                {
                    PostQueueIdle = true;
                    StartQueue();
                }
                if (pending != null)
                    pending("<root></root>");
            }
        }

        public void F_PostInfoGetResultByUrl(string Url, Hashtable Parameter, RequestCallbackStringTable callBackFun)
        {
            // Appends the parameters as a query string, as given and in Hashtable enumeration
            // order. For example, entries a=1 and b=2 turn "u" into "u?a=1&b=2" or "u?b=2&a=1".
            if (Parameter != null)
            {
                bool isFirst = true;
                foreach (DictionaryEntry de in Parameter)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        Url += "?";
                    }
                    else
                    {
                        Url += "&";
                    }
                    Url += de.Key.ToString() + "=" + de.Value.ToString();
                }
            }
            Debug.Log(Url);
            // GET requests bypass the post queue and its index bookkeeping.
            StartCoroutine(GetInfo(Url, callBackFun));
            
        }

        IEnumerator GetInfo(string url, RequestCallbackStringTable callBackFun)
        {
            WWW GetUrl = new WWW(url);
            long starttime = DateTime.Now.Ticks;

            yield return StartCoroutine(IsNetTimeOut(GetUrl, starttime, callBackFun));
            // IsNetTimeOut stops early only in its timeout branch, which has already answered the
            // callback, so nothing more is sent from here.
            if (!GetUrl.isDone)
                yield break;

            if (GetUrl.error == null)
            {
                if (callBackFun != null)
                {
                    callBackFun(GetUrl.text);
                }
            }
            else
            {
                Debug.LogError("请求发生网络错误，url为：" + url + "\n错误信息为：" + GetUrl.error);
                // GET errors raise the lost-connection error unconditionally, since this path has
                // no NetLostAlert flag.
                HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                if (callBackFun != null)
                {
                    callBackFun("<root></root>");
                }
            }
        }

        /// <summary>
        /// Returns true when the reply has a root/error element or cannot be handled, and false
        /// otherwise. A missing or non-numeric id attribute, or an exception from HandleErrInfo
        /// such as a non-numeric msg on the not-enough-money error, lands in the catch and is
        /// treated like an unreadable reply.
        /// </summary>
        bool checkErrXml(string xml, string url, bool NetLostAlert)
        {
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            try
            {
                xmldoc.LoadXml(xml);
                // The path is relative to the document, so the error element must be a direct
                // child of root.
                System.Xml.XmlNode node = xmldoc.SelectSingleNode("root/error");
                if (node != null)
                {
                    int errId = int.Parse(node.Attributes["id"].Value);
                    string isVal = string.Empty;
                    if (node.Attributes["msg"] != null)
                        isVal = node.Attributes["msg"].Value;
                    // The settings are refreshed from this reply before HandleErrInfo reads the
                    // cached values.
                    if (errId == (int)EM_ErrType.MontyNotEnought)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
                        m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
                        m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
                        m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
                    }
                    HandleErrInfo(errId, isVal);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // For the loading address, the reconnect alert replaces the lost-connection alert,
                // and the parse failure is also sent as a tracking event.
                if (url == "http://203.0.113.10/slot/loading2")
                {
                    if (NetLostAlert)
                    {
                        HandleErrInfo((int)EM_ErrType.NetConnectAgain, string.Empty);
                    }
                        
                }
                else if (NetLostAlert)
                {
                    HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                }
                if (url == "http://203.0.113.10/slot/loading2")
                {
                    m_ControlMgr.m_PhoneHelper.GetEventTrack(ex.Message + ":" + xml, "XmlBug", "LoadErr", 1);
                }
                Debug.LogError("网络解析发生错误，错误信息为：" + ex.Message + "收到网络消息，内容是：" + xml);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps an error id to alerts, and ids with no case here are ignored. For the
        /// not-enough-money error, val must hold a number parsed as a long. For example, "1500"
        /// sets the player's points to 1500 before the alert chain runs.
        /// </summary>
        void HandleErrInfo(int errId, string val)
        {
            switch ((EM_ErrType)errId)
            {
                case EM_ErrType.MontyNotEnought:
                    long val1 = long.Parse(val);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(val1);
                    // With ads available, the coins box comes first and its callback offers the ad
                    // after a Cancel, while MoneyNotEnoughEvent uses the reverse order.
                    if (m_IfAd && m_ControlMgr.m_PhoneHelper.CheckAd())
                    {
                        // A non-empty rebate setting shows the ad alert directly and skips the
                        // coins box.
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_ifRebate != string.Empty)
                        {
                            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0");
                            return;
                        }
                        // CallBack_GoldNotEnoughAD2 is named here only as a string, and no direct
                        // call to it appears in this class, so the two names must stay identical.
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString(), gameObject, "CallBack_GoldNotEnoughAD2");

                    }
                    else
                    {
                        // Values of m_ifShop outside these three cases show nothing.
                        switch ((EM_NotEnoughType)m_ifShop)
                        {
                            case EM_NotEnoughType.ShopAndActive:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject);
                                break;
                            case EM_NotEnoughType.OnlyActive:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                                break;
                            case EM_NotEnoughType.OnlyShop:
                                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                                break;
                        }
                    }
                    break;
                case EM_ErrType.GameIsPlayed:
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    break;
                case EM_ErrType.HadGetReward:
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    break;
                case EM_ErrType.NetConnectLost:
                    // The count is incremented before the check, so with m_TryMaxCount at 0 the
                    // alert appears on every call with an empty val, and every caller in this
                    // class passes an empty val.
                    m_TimeOutCount++;
                    if (m_TimeOutCount >= m_TryMaxCount && val == string.Empty) {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    }
                    break;
                case EM_ErrType.NetConnectAgain:
                    if (val == string.Empty)
                    {
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GameSysErr, errId.ToString());
                    }
                    break;
            }
        }
        /// <summary>
        /// Only clears the disconnect flag; it does not resend anything.
        /// </summary>
        private void RetryNetQuest()
        {
            if (m_IfDisconnect)
            {
                m_IfDisconnect = false;
            }
        }
        /// <summary>
        /// Polls every 0.75 s and checks the limit after each wait. A request that finishes during
        /// the wait that crosses 20 s still raises a lost connection, yet PostInfo then uses its
        /// reply because isDone is true.
        /// </summary>
        IEnumerator IsNetTimeOut2(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun, bool NetLostAlert = true)
        {
            while (!NetRequest.isDone) {

                yield return new WaitForSeconds(0.75f);
                if (DateTime.Now.Ticks - startTime >= m_TimeOutWait)
                {
                    if (NetLostAlert)
                        HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                    yield break;
                }
            }
            // Reached only once the request is done.
            yield return NetRequest;
        }
        /// <summary>
        /// Polls every 0.5 s. Between 20 s and 50 s it raises the lost-connection error (when
        /// NetLostAlert is set), answers the callback with "&lt;root&gt;&lt;/root&gt;" and stops.
        /// </summary>
        IEnumerator IsNetTimeOut(WWW NetRequest, long startTime, RequestCallbackStringTable callBackFun,bool NetLostAlert = true)
        {
            while (!NetRequest.isDone)
            {

                yield return new WaitForSeconds(0.5f);
                if (DateTime.Now.Ticks - startTime >= m_TimeOutWait)
                {
                    if (DateTime.Now.Ticks - startTime < m_TimeOutReload)
                    {
                        if (NetLostAlert)
                            HandleErrInfo((int)EM_ErrType.NetConnectLost, string.Empty);
                        Debug.LogError("网络超时" + NetRequest.url);
                        if (callBackFun != null)
                        {
                            callBackFun("<root></root>");
                        }
                        yield break;
                    }
                }

                // Reached only when one wait carries the elapsed time from under 20 s to 50 s or
                // more, for example a pause from 10 s to 55 s. After that the 20–50 s branch can
                // no longer match, so the loop waits until the request finishes and calls
                // RetryNetQuest on each pass.
                if (DateTime.Now.Ticks - startTime >= m_TimeOutReload)
                {
                    RetryNetQuest();
                }
            }
            yield return NetRequest;
        }
        #region 请求付费
        /// <summary>
        /// Public entry that takes the reply xml directly. It caches the same settings as
        /// checkErrXml, then starts the alert chain.
        /// </summary>
        public void MoneyNotEnoughEvent(string xml)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.NotEnoughCoinsInfo_CallBack(xml);
            m_notEnoughId = m_ControlMgr.m_DBMgr.m_SettingDB.V_NotEnoughCoinId;
            m_ifShop = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfShopFirst;
            m_IfAd = m_ControlMgr.m_DBMgr.m_SettingDB.V_IfAd;
            EndMoneyNotEnoughEvent();
        }
        void EndMoneyNotEnoughEvent()
        {
            // Ad first: on Cancel, CallBack_GoldNotEnoughAD falls through to the shop choice
            // below.
            if (m_IfAd && m_ControlMgr.m_PhoneHelper.CheckAd())
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0", gameObject, "CallBack_GoldNotEnoughAD");
            }
            else
            {
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                        break;
                }
            }
        }
        /// <summary>
        /// Does not check the alert result, so the coins box follows the shop alert on any outcome.
        /// </summary>
        private void CallBack_GoldNotEnough()
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
        }
        /// <summary>
        /// Offers the ad only when the coins box was cancelled and an ad is still available.
        /// </summary>
        void CallBack_GoldNotEnoughAD2()
        {
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel && m_IfAd && m_ControlMgr.m_PhoneHelper.CheckAd())
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "0");
            }
        }
        /// <summary>
        /// After the ad alert, Cancel leads to the same shop choice as the non-ad branch of
        /// EndMoneyNotEnoughEvent.
        /// </summary>
        void CallBack_GoldNotEnoughAD()
        {
            if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.Cancel)
            {
                switch ((EM_NotEnoughType)m_ifShop)
                {
                    case EM_NotEnoughType.ShopAndActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1", gameObject, "CallBack_GoldNotEnough");
                        break;
                    case EM_NotEnoughType.OnlyActive:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NotEnoughCoinsBox, m_notEnoughId.ToString());
                        break;
                    case EM_NotEnoughType.OnlyShop:
                        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "1");
                        break;
                }
            }
        }
        #endregion
    }
}
#endregion
