using System.Collections;
using UnityEngine;

namespace ABFW
{
    /// <summary>
    /// Loads one resource pack (an asset bundle file) and reads assets from it; calls back with
    /// the pack's path when it has loaded.
    /// </summary>
    public class SingleABLoader
    {
        private string m_ABName;
        private string m_ABDownLoadPath;
        private DelLoadComplete m_LoadCompleteHandle;
        private AssetBundle m_AssetBundle;

        public SingleABLoader(string abName, DelLoadComplete loadComplete, string abDownLoadPath)
        {
            m_ABName = abName;
            m_LoadCompleteHandle = loadComplete;
            m_ABDownLoadPath = abDownLoadPath;
        }

        public IEnumerator LoadAssetBundle()
        {
            WWW www = new WWW(m_ABDownLoadPath);
            yield return www;
            if (www.error == null)
            {
                m_AssetBundle = www.assetBundle;
            }
            else
            {
                Debug.LogError("加载AB包失败:" + m_ABDownLoadPath + "," + www.error);
            }
            www.Dispose();
            if (m_AssetBundle != null && m_LoadCompleteHandle != null)
            {
                m_LoadCompleteHandle(m_ABName);
            }
        }

        /// <summary>
        /// An asset of the loaded pack, or null while no pack is loaded.
        /// </summary>
        public Object LoadAsset(string assetName, bool isCache)
        {
            if (m_AssetBundle == null)
            {
                return null;
            }
            return m_AssetBundle.LoadAsset(assetName);
        }

        public void DisposeALL()
        {
            if (m_AssetBundle != null)
            {
                m_AssetBundle.Unload(true);
                m_AssetBundle = null;
            }
        }
    }
}
