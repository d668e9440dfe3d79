/*
 * Describes one asset inside a bundle, loading it lazily and releasing it on request. ReadData
 * first has the owning BundleConfigData read its bundle, then loads the asset by name without
 * extension; RemoveData drops the cached object.
 */
using System.IO;
using UnityEngine;

namespace Tiny.AB
{
    public class AssetConfigData
    {
        private long m_id;
        private string m_name;
        private string m_nameWithoutExt;
        private BundleConfigData m_bundleConfigData;
        public Object Asset;
        private int m_count;

        //配置信息
        public BundleConfigData BundleConfig { get { return m_bundleConfigData; } }
        public long Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public string NameWithoutExt { get { return m_nameWithoutExt; } }

        public AssetConfigData(long id, string name, BundleConfigData bundle)
        {
            m_id = id;
            m_name = name;
            // Bundle lookups use this form, e.g. "ui/icon.png" becomes "icon".
            m_nameWithoutExt = Path.GetFileNameWithoutExtension(name);
            m_bundleConfigData = bundle;
        }

        //根据AssetName加载此AssetConfigData中的Asset
        public void ReadData<T>() where T : Object
        {
            // Loads only once, so a later call with another T returns the object cached first.
            if (Asset == null)
            {
                // The bundle must be read before LoadAsset can use it.
                BundleConfig.ReadData();
                Asset = BundleConfig.Bundle.LoadAsset<T>(m_nameWithoutExt);

                //处理AudioClip加载
                AudioClip clip = Asset as AudioClip;
                if (!ReferenceEquals(clip, null))
                    clip.LoadAudioData();
            }
        }

        //释放Asset
        private void Remove()
        {
            if (Asset != null)
            {
                // For these only the reference is dropped; Resources.UnloadAsset is not called on
                // them.
                if (Asset is GameObject || Asset is Component)
                {
                    Asset = null;
                    return;
                }
                Resources.UnloadAsset(Asset);
                Asset = null;
            }
        }

        public void RemoveData()
        {
            Remove();
        }
    }
}
