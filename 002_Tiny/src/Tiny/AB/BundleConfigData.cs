/*
 * Wraps one AssetBundle file with its load state and its list of dependencies. ReadData loads the
 * bundle recursively, and RemoveData unloads only this bundle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.AB
{
    /// <summary>
    /// One line of BundleConfigData.txt: a bundle file, whether it goes on a scene change, and the
    /// bundles it depends on. The bundle is loaded on first read, its dependencies first.
    /// </summary>
    public class BundleConfigData
    {
        private long m_id;
        private string m_path;
        private string m_name;
        private bool m_delOnSceneChanged;
        /// <summary>
        /// Byte offset inside the file where the bundle data starts. It is passed straight to
        /// AssetBundle.LoadFromFile.
        /// </summary>
        private ulong m_offset;
        private AssetBundle m_bundle;
        private List<BundleConfigData> m_dependencies = new List<BundleConfigData>();

        public long Id { get { return m_id; } }
        public bool DelOnSceneChanged { get { return m_delOnSceneChanged; } }
        public AssetBundle Bundle { get { return m_bundle; } }

        public BundleConfigData(long id, string path, string name, bool isDelOnSceneChanged, ulong offset)
        {
            m_id = id;
            m_path = path;
            m_name = name;
            m_delOnSceneChanged = isDelOnSceneChanged;
            m_offset = offset;
        }

        public void Adddependencies(BundleConfigData bundle)
        {
            // Contains uses reference equality here, so adding the same entry twice keeps one
            // copy.
            if (bundle != null && !m_dependencies.Contains(bundle))
            {
                m_dependencies.Add(bundle);
            }
        }

        public void ReadData()
        {
            if (m_bundle == null)
            {
                foreach (var dep in m_dependencies)
                {
                    dep.ReadData();
                }
                // Path and name are joined with no separator, so m_path must end with one. A CRC
                // of 0 disables Unity's CRC check.
                m_bundle = AssetBundle.LoadFromFile(m_path + m_name, 0, m_offset);
            }
        }

        public void RemoveData()
        {
            if (m_bundle != null)
            {
                // Unload(false) frees the bundle but leaves assets already loaded from it alive.
                // Dependencies stay loaded.
                m_bundle.Unload(false);
                // Cleared so that a later ReadData loads the bundle again.
                m_bundle = null;
            }
        }
    }
}
