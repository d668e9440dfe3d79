/*
 * Describes a UI screen context that shows LookHouseView on the middle canvas layer under a fixed
 * crc key.
 */
using System;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
public class LookHouseContext : ContextBase
{
    protected override string resourceskey { get { return ""; } }
    protected override Type viewType { get { return typeof(LookHouseView); } }
    protected override UILayer canvasLayer { get { return UILayer.UIMiddle; } }
    protected override long crcKey { get { return 1049074226; } }
}
