using System;

namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Delegate type used by MB3_TextureBaker and MB3_MeshBaker to report progress on creation of texture atlases and meshes.
    /// </summary>
    public delegate void ProgressUpdateDelegate(string msg, float progress);
}
