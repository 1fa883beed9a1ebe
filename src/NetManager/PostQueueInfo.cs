/*
 * Plain data holder for one queued network request and the callback that reports its result; it
 * has no behavior of its own.
 */
using UnityEngine;
using System.Collections;
using Facebook.MiniJSON;
using System.Security.Cryptography;

namespace NetManager
{
    public class PostQueueInfo
    {
        public string ActionName { get; set; }
        public Hashtable Parameter { get; set; }

        public RequestCallbackStringTable callBackFun { get; set; }

        public bool NetLostAlert { get; set; }
        public int index { get; set; }
    }
}
