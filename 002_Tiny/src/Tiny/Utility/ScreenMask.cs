/*
 * Lazily creates one shared full-screen mask under the popup canvas and shows it either
 * transparent or black. OpenMaskBack runs OpenMask and then overrides its clear colour. HideMask
 * needs the mask to exist, so OpenMask must run first.
 */
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Utility
{
	public class ScreenMask
	{
		private static GameObject maskGo;
		private static GuideHighlightMask mask;

		public static void OpenMask()
		{
			// Unity's null check also reports a destroyed object as null, so a destroyed mask is
			// recreated here.
			if (maskGo == null)
			{
				CreateMask();
			}

			maskGo.gameObject.SetActive(true);
			mask.RefreshView();
			mask.color = Color.clear;
		}
		
		public static void OpenMaskBack()
		{
			OpenMask();
			mask.color = Color.black;
		}
		
		public static void HideMask()
		{
			maskGo.gameObject.SetActive(false);
		}

		private static void CreateMask()
		{
			maskGo = Tiny.Singleton<GuideManager>.Instance.resourceLoader.Instantiate("ScreenMask", MonoSingleton<Tiny.UIFrame.UIManager>.Instance.uiCanvasPopupBox, false);
			mask = maskGo.GetComponent<GuideHighlightMask>();
		}
	}
}
