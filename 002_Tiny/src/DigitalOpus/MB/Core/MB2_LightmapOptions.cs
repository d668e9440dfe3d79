namespace DigitalOpus.MB.Core
{
    /// <summary>
    /// Lightmapping Options on how to handle UV2 channel, as well as light scale and offset for Unity's static lightmapping.
    /// </summary>
    public enum MB2_LightmapOptions
    {
        /// <summary>
        /// Only valid when combining meshes that already have an existing lightmap.  Preserves the current UV2 - lightmap
        /// UVs are copied unchanged into mesh baker generated meshes.  The light scale and offset in the material lightmap 
        /// texture_ST property will be preserved.
        /// </summary>
        preserve_current_lightmapping,
        /// <summary>
        /// Choose this option if you are baking meshes that don't have lightmapping. 
        /// 
        /// UV2 will not be generated. UV2 will not be copied. Fields related to light scale 
        /// and offset will not be modified in the material. This can be useful if not baking lightmapped objects into combined meshes,
        /// or if doing some sort of custom lightmap generation.
        /// </summary>
        ignore_UV2,
        /// <summary>
        /// Copies UV2 unchanged from original mesh into combined mesh. (Optimal case. Usually you will be bakining assets that
        /// are not lightmapped. In this case the artist has already set up part of the UV2 atlas for this object. This will copy
        /// the object's UV2 map into the atlas unchanged.)
        /// </summary>
        copy_UV2_unchanged,
        /// <summary>
        /// Choose this option if you are bakining assets that have already been lightmapped then the UV2 of the source assets 
        /// is not useful. New UV2 values will be generated.
        /// </summary>
        generate_new_UV2_layout
    }
}
