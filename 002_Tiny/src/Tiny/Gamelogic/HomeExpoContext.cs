/*
 * Supplies the overrides ContextBase uses to open HomeExpoView: resource key "HomeExpo", the view
 * type and the UITop canvas layer. It also exposes its own gameObject and transform through
 * IContext.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
	/// <summary>
	///HomeExpoContext:用于打开影响主界面的expo的view
	/// </summary>
	public class HomeExpoContext : ContextBase<HomeExpoContext>, IContext
	{
		#region Override
		/// <summary>
		/// 资源名
		/// </summary>
		protected override string resourceskey
		{
			get
			{
				return "HomeExpo";
			}
		}
		/// <summary>
		/// view类型
		/// </summary>
		protected override System.Type viewType
		{
			get
			{
				return typeof(HomeExpoView);
			}
		}
		protected override UILayer canvasLayer
		{
			get
			{
				return UILayer.UITop;
			}
		}
		#endregion
		#region Public
		/// <summary>
		/// 获取GameObject接口
		/// </summary>

		GameObject IContext.gameObject
		{
			get
			{
				// The explicit IContext members forward to the inherited gameObject and transform.
				return this.gameObject;
			}
		}
		/// <summary>
		/// 获取Transform接口
		/// </summary>
		Transform IContext.transform
		{
			get
			{
				return this.transform;
			}
		}
		#endregion
	}
}
