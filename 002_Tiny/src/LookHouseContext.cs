/*
 * Describes a UI screen context that shows LookHouseView (asset "LookHouseUI", whose name the fixed
 * crc key is the CRC32 of) on the middle canvas layer.
 */
using System;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
public class LookHouseContext : ContextBase<LookHouseContext>, IContext
{
    protected override string resourceskey { get { return "LookHouseUI"; } }
    protected override Type viewType { get { return typeof(LookHouseView); } }
    protected override UILayer canvasLayer { get { return UILayer.UIMiddle; } }
    protected long crcKey { get { return 1049074226; } }
}
