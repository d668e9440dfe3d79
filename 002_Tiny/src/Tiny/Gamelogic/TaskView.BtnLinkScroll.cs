/*
 * Hands a button's begin-drag, drag and end-drag callbacks to the list's scroll view, so a drag
 * that starts on the button scrolls the list.
 */
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public partial class TaskView
    {
        /// <summary>
        /// 按钮上的拖动交给列表滚动
        /// </summary>
        private void SetBtnLinkScroll(PointerAndDragListener btn)
        {
            btn.onBeginDrag = scroll.OnBeginDrag;
            btn.onDrag = scroll.OnDrag;
            btn.onEndDrag = scroll.OnEndDrag;
        }
    }
}
