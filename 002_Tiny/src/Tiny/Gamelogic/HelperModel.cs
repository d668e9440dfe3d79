/*
 * HelperData holds static state: a list of tenant ids with red dots, a 2D house and two tenant
 * ids. HelperModel adds nothing to ViewModelBase.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Tiny.UIFrame;
using Tiny.Utility;
using LitJson;
using Tiny.Battle;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ILRuntime.Runtime.Enviorment;
using DG.Tweening;

namespace Tiny.Gamelogic
{
    public class HelperData
    {
        public static List<int> RedPotTenantList = new List<int>();//有红华的租客列表

        public static House2D house;
        public static int overServiceTenantId;
        public static int RedPotTenantId;
    }
    
    public class HelperModel : ViewModelBase
    {
       
    }
}
