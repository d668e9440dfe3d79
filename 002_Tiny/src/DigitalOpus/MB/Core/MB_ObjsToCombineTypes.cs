namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Only used for legacy multiple material mode. 
    /// </summary>
    public enum MB_ObjsToCombineTypes
    {
        /// <summary>
        /// Will only include prefab objects.
        /// </summary>
        prefabOnly,
        /// <summary>
        /// Will only include scene objects.
        /// </summary>
        sceneObjOnly,
        /// <summary>
        /// Expects list to include both scene and prefab objs. 
        /// </summary>
        dontCare
    }
}
