/*
 * The floating tip PopupBoxManager.ShowFlutterPopupBox shows (through TipView): its "Text" child
 * shows the content, and the tip goes away after showTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class FlutterPopupBox : MonoBehaviour
    {
        private const float showTime = 2f;

        public void SetContent(string content)
        {
            transform.Find("Text").GetComponent<Text>().text = content;
            gameObject.SetActive(true);
            Destroy(gameObject, showTime);
        }
    }
}
