// Stand-in for the phone's ad side: the AdMob plug-in's rewarded video as GoogleAdmobHelper (stubs/SDK) shows
// it and the reply the Java side sends when it ends. No network and no ad: a video is ready once the ad
// service was started (Ready, default true); one shown ends on the next frame with the message the Java side
// sends to "DataMgr" (PhoneHelper): onAdEnd_CallBack when watched to the end, onAdEndNotFinished_CallBack when
// NextFinished was set false (for that one video). Ready and NextFinished are not part of any SDK; for tests.
using System.Collections;

namespace UnityEngine
{
    public static class AndroidAds
    {
        /// <summary>Whether a rewarded video is loaded once the ad service has started.</summary>
        public static bool Ready = true;
        /// <summary>Whether the next video shown is watched to the end; set back to true when it ends.</summary>
        public static bool NextFinished = true;
        /// <summary>The videos shown, by their end message (for tests).</summary>
        public static int Shown;

        /// <summary>Plays one video: its end reaches "DataMgr" on the next frame.</summary>
        internal static void Play()
        {
            string reply = NextFinished ? "onAdEnd_CallBack" : "onAdEndNotFinished_CallBack";
            NextFinished = true;
            Shown++;
            GameObject go = GameObject.Find("DataMgr");
            MonoBehaviour mb = go == null ? null : go.GetComponent<MonoBehaviour>();
            if (mb != null) Engine.StartCoroutine(mb, End(go, reply), "ad");
        }

        static IEnumerator End(GameObject go, string reply)
        {
            yield return null;
            go.SendMessage(reply);
        }
    }
}
