// Stand-in for the Facebook SDK (Facebook.Unity): sign-in is not rebuilt. One local user signs in
// (FB.LocalUserId, "Local Player", a local token); the graph queries the game makes (me?fields=...,
// friends, invitable_friends, likes, <id>/picture) are answered from that user's local profile: its
// friends (FB.Friends), the pages it likes (FB.LikedPages), pictures as blank PNG files written under
// Application.persistentDataPath; the login dialog signs in unless FB.CancelLogin is set (the user
// closing it); invites and shares succeed. As on the phone, the SDK's answers come back on a later frame (through
// a persistent object "FacebookStandIn" that runs them in its Update), never inside the call. The
// sign-in is kept in a file under Application.persistentDataPath, as the phone keeps its token, and
// the SDK's state lives as long as its object (Engine.Reset starts it afresh). Every call is recorded
// in FB.Calls. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        /// <summary>Null on success.</summary>
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppRequestResult : IResult { }
    public interface IShareResult : IResult { string PostId { get; } }

    public sealed class AccessToken
    {
        internal AccessToken(string userId, string tokenString, IEnumerable<string> permissions)
        {
            UserId = userId;
            TokenString = tokenString;
            Permissions = permissions.ToList();
        }
        public static AccessToken CurrentAccessToken { get { return FB.State(false)?.Token; } }
        public string UserId { get; }
        public string TokenString { get; }
        public IEnumerable<string> Permissions { get; }
    }

    /// <summary>One call the game made to the SDK (not part of the SDK's API; for tests).</summary>
    public sealed class FBCall
    {
        internal FBCall(string method, object[] args) { Method = method; Args = args; }
        public string Method { get; }
        public object[] Args { get; }
        public override string ToString() { return "FB." + Method + "(" + string.Join(", ", Args.Select(a => a == null ? "null" : a.ToString())) + ")"; }
    }

    public static class FB
    {
        public const string LocalUserId = "10000000000001";
        public const string LocalUserName = "Local Player";
        public const string LocalToken = "LOCAL-ACCESS-TOKEN-10000000000001";
        const string LoginFile = "FacebookLogin.txt";

        /// <summary>The local user's friends, id to name (the profile's; not part of the SDK's API).</summary>
        public static readonly Dictionary<string, string> Friends = new Dictionary<string, string>
        {
            { "10000000000002", "Ann Lee" }, { "10000000000003", "Bob Stone" }, { "10000000000004", "Cal Reyes" }
        };
        /// <summary>The names of the pages the local user likes (the profile's; not part of the SDK's API).</summary>
        public static readonly List<string> LikedPages = new List<string>();
        /// <summary>When set, the login dialog is closed by the user: the login answers cancelled (not part of the SDK's API).</summary>
        public static bool CancelLogin;

        /// <summary>Every call the game made to the SDK, in order (not part of the SDK's API; for tests).</summary>
        public static readonly List<FBCall> Calls = new List<FBCall>();
        static long s_NextRequestId = 100000000000001;

        public static bool IsInitialized { get { return State(false)?.Initialized ?? false; } }
        public static bool IsLoggedIn { get { return State(false)?.Token != null; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Record("Init");
            StandIn s = State(true);
            s.Initialized = true;
            string saved = File.Exists(LoginPath) ? File.ReadAllText(LoginPath).Trim() : "";
            if (saved == LocalUserId) s.Token = NewToken(new[] { "public_profile" });
            s.Later(() => onInitComplete?.Invoke());
        }

        public static void ActivateApp() { Record("ActivateApp"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            List<string> granted = (permissions ?? new[] { "public_profile" }).ToList();
            Record("LogInWithReadPermissions", string.Join(",", granted));
            StandIn s = State(true);
            s.Later(() =>
            {
                if (CancelLogin)
                {
                    callback?.Invoke(new Result("{\"cancelled\":true}") { Cancel = true });
                    return;
                }
                s.Token = NewToken(granted);
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(LoginPath, LocalUserId);
                callback?.Invoke(new Result("{\"user_id\":\"" + LocalUserId + "\",\"access_token\":\"" + LocalToken + "\"}") { Token = s.Token });
            });
        }

        public static void LogOut()
        {
            Record("LogOut");
            StandIn s = State(false);
            if (s != null) s.Token = null;
            if (File.Exists(LoginPath)) File.Delete(LoginPath);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Record("API", query, method);
            StandIn s = State(true);
            s.Later(() =>
            {
                Result r = Graph(query ?? "", s.Token != null);
                callback?.Invoke(r);
            });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> toList = to?.ToList();
            Record("AppRequest", message, toList == null ? null : string.Join(",", toList), data, title);
            var raw = new Dictionary<string, object> { { "request", (s_NextRequestId++).ToString() } };
            if (toList != null) raw["to"] = string.Join(",", toList);
            State(true).Later(() => callback?.Invoke(new Result(Json.Serialize(raw))));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "",
            string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Record("FeedShare", toId, link, linkName, linkCaption, linkDescription, picture, mediaSource);
            State(true).Later(() => callback?.Invoke(new Result("{}")));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Record("ShareLink", contentURL, contentTitle, contentDescription, photoURL);
            State(true).Later(() => callback?.Invoke(new Result("{}")));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Record("LogAppEvent", logEvent, valueToSum, parameters == null ? null : Json.Serialize(parameters));
        }

        // ---------- the stand-in ----------
        static string LoginPath { get { return Path.Combine(Application.persistentDataPath, LoginFile); } }
        static void Record(string method, params object[] args) { Calls.Add(new FBCall(method, args)); }
        static AccessToken NewToken(IEnumerable<string> permissions) { return new AccessToken(LocalUserId, LocalToken, permissions); }

        static StandIn s_StandIn;
        /// <summary>The SDK's live state, or null before the first call (or after Engine.Reset) unless create is set.</summary>
        internal static StandIn State(bool create)
        {
            if (s_StandIn) return s_StandIn;
            s_StandIn = null;
            if (!create) return null;
            GameObject go = new GameObject("FacebookStandIn");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_StandIn = go.AddComponent<StandIn>();
            return s_StandIn;
        }

        static Result Graph(string query, bool loggedIn)
        {
            string q = query.TrimStart('/');
            int mark = q.IndexOf('?');
            string path = mark < 0 ? q : q.Substring(0, mark);
            var args = new Dictionary<string, string>();
            if (mark >= 0)
            {
                foreach (string pair in q.Substring(mark + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0) args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 2 && parts[1] == "picture")
            {
                int w = args.TryGetValue("width", out string ws) && int.TryParse(ws, out int wi) ? wi : 50;
                int h = args.TryGetValue("height", out string hs) && int.TryParse(hs, out int hi) ? hi : w;
                Texture2D t = new Texture2D(w, h) { name = parts[0] };
                t.LoadImage(File.ReadAllBytes(PicturePath(parts[0])));
                return new Result("") { Texture = t };
            }
            if (parts.Length >= 1 && (parts[0] == "me" || parts[0] == LocalUserId))
            {
                if (!loggedIn) return Result.Failure("An active access token must be used to query information about the current user.");
                if (parts.Length == 1)
                {
                    string fields = args.TryGetValue("fields", out string f) ? f : "id,name";
                    var me = new Dictionary<string, object>();
                    foreach (string field in fields.Split(','))
                    {
                        object value = Field(field.Trim());
                        if (value != null) me[field.Trim()] = value;
                    }
                    if (!me.ContainsKey("id")) me["id"] = LocalUserId;
                    return new Result(Json.Serialize(me));
                }
                if (parts.Length == 2 && Field(parts[1]) is Dictionary<string, object> edge) return new Result(Json.Serialize(edge));
            }
            return Result.Failure("Unsupported get request: " + query);
        }

        /// <summary>A field or edge of the local user, or null for one the stand-in does not know.</summary>
        static object Field(string name)
        {
            switch (name)
            {
                case "id": return LocalUserId;
                case "name": return LocalUserName;
                case "first_name": return "Local";
                case "last_name": return "Player";
                case "email": return "local.player@localhost";
                case "locale": return "en_US";
                case "timezone": return 0L;
                case "verified": return true;
                case "picture":
                    return new Dictionary<string, object>
                    {
                        { "data", new Dictionary<string, object> { { "is_silhouette", true }, { "url", PicturePath(LocalUserId) }, { "width", 50L }, { "height", 50L } } }
                    };
                case "friends":
                    return new Dictionary<string, object> { { "data", FriendList(false) }, { "summary", new Dictionary<string, object> { { "total_count", (long)Friends.Count } } } };
                case "invitable_friends":
                    return new Dictionary<string, object> { { "data", FriendList(true) } };
                case "likes":
                    return new Dictionary<string, object> { { "data", LikedPages.Select((page, i) => (object)new Dictionary<string, object> { { "id", (200000000000001L + i).ToString() }, { "name", page } }).ToList() } };
                default: return null;
            }
        }

        /// <summary>The profile's friends; with their pictures for invitable_friends (whose ids are invite tokens).</summary>
        static List<object> FriendList(bool withPicture)
        {
            var list = new List<object>();
            foreach (KeyValuePair<string, string> f in Friends)
            {
                var friend = new Dictionary<string, object> { { "id", f.Key }, { "name", f.Value }, { "first_name", f.Value.Split(' ')[0] } };
                if (withPicture) friend["picture"] = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "is_silhouette", true }, { "url", PicturePath(f.Key) } } } };
                list.Add(friend);
            }
            return list;
        }

        /// <summary>A user's picture: a blank 50x50 PNG file, written on first use.</summary>
        static string PicturePath(string id)
        {
            string dir = Path.Combine(Application.persistentDataPath, "FacebookPictures");
            string path = Path.Combine(dir, id + ".png");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(dir);
                File.WriteAllBytes(path, new Texture2D(50, 50).EncodeToPNG());
            }
            return path;
        }

        sealed class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
        {
            public Result(string raw) { RawResult = raw; }
            public static Result Failure(string message)
            {
                return new Result(Json.Serialize(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } })) { Error = message };
            }
            public string Error { get; private set; }
            public string RawResult { get; }
            public bool Cancelled { get { return Cancel; } }
            public bool Cancel;
            public AccessToken AccessToken { get { return Token; } }
            public AccessToken Token;
            public Texture2D Texture { get; set; }
            public string PostId { get { return null; } }
        }
    }

    /// <summary>The SDK's live state; runs the SDK's answers on the frame after the call.</summary>
    internal sealed class StandIn : MonoBehaviour
    {
        public bool Initialized;
        public AccessToken Token;
        readonly Queue<Action> m_Pending = new Queue<Action>();

        public void Later(Action answer) { m_Pending.Enqueue(answer); }

        void Update()
        {
            int count = m_Pending.Count;
            for (int i = 0; i < count && m_Pending.Count > 0; i++)
            {
                Action answer = m_Pending.Dequeue();
                try { answer(); }
                catch (Exception e) { Debug.LogException(e); Engine.Exceptions.Add(e); }
            }
        }
    }
}
