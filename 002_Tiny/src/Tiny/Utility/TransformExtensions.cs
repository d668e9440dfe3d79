/*
 * Extension helpers for Transform and RectTransform: a depth-limited recursive child search by
 * exact name, per-axis position getters and setters, look-at variants that can ignore height,
 * reparenting helpers, and filters over direct children by exact or partial name. Every lookup
 * searches only under the given transform and returns null or an empty list when nothing matches.
 * The methods share no state and can be called in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Utility
{
	public static class TransformExtensions
	{
		#region 递归到子物体中，找到指定名称的物体

		/// <summary>
		/// 递归到子物体中，找到指定名称的物体
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="childName">要查找的物体的名称</param>
		/// <param name="recursivelyDepth">递归查找的深度(若有恒定结构则可指定，其他情况建议使用默认值)。</param>
		/// <returns></returns>
		public static Transform SearchChild(this Transform obj, string childName, int recursivelyDepth = -1)
		{
			// A null or empty name returns null before any Find call, so it never matches a child.
			if (string.IsNullOrEmpty(childName)) return null;

			return doSearchChild(obj, childName, recursivelyDepth);
		}

		/// <summary>
		/// 递归到子物体中，找到指定名称的物体
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="childName">要查找的物体的名称</param>
		/// <param name="recursivelyDepth">递归查找的深度(若有恒定结构则可指定，其他情况建议使用默认值)。</param>
		/// <returns></returns>
		private static Transform doSearchChild(Transform obj, string childName, int recursivelyDepth)
		{
			// Each call first checks its own direct children with Find, then descends depth-first
			// in sibling order, so a grandchild under the first child is found before one under
			// the second child.
			var objChild = obj.Find(childName);
			if (null != objChild) return objChild;

			// Depth 0 stops after checking direct children, and a negative depth never reaches 0,
			// so the whole subtree is searched. For example, depth 1 checks the children, drops to
			// 0, and the recursive calls then check the grandchildren only.
			if (recursivelyDepth == 0)
				return null;

			if (recursivelyDepth > 0)
				recursivelyDepth--;

			foreach (Transform child in obj.transform)
			{
				objChild = doSearchChild(child, childName, recursivelyDepth);
				if (objChild != null) return objChild;
			}

			return null;
		}

		#endregion

		#region 重置当前的transform

		/// <summary>
		/// 重置 transform
		/// </summary>
		/// <param name="trans"></param>
		public static void ResetTransform(this Transform trans)

		{
			// Position and rotation are set in world space but scale is set locally, so under a
			// scaled parent the world scale is not one.
			trans.position = Vector3.zero;
			trans.rotation = Quaternion.identity;
			trans.localScale = Vector3.one;
		}

		public static void ResetTransform(this GameObject go)
		{
			var rtrans = go.transform.GetComponent<RectTransform>();
		}

		/// <summary>
		/// 复制一个临时的trans
		/// </summary>
		/// <param name="trans"></param>
		/// <returns></returns>
		public static Transform CopyTempTransform(this Transform trans)
		{
			// The copy is a new root object in the scene with world position and rotation copied;
			// its scale stays one, and it remains in the scene until destroyed.
			var ins = new GameObject("temp trans");
			var trans_copy = ins.transform;
			trans_copy.position = trans.position;
			trans_copy.rotation = trans.rotation;

			return trans_copy;
		}

		/// <summary>
		/// 重置 Parent
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="parent"></param>
		/// <param name="resetTransform">是否需要重置自身的transform</param>
		public static void ResetParent(this Transform trans, Transform parent, bool resetTransform = false)
		{
			if (parent != null)
			{
				// Assigning parent keeps the world position, rotation and scale. A null parent
				// leaves the transform untouched.
				trans.parent = parent;
				if (resetTransform)
				{
					var rtrans = trans.GetComponent<RectTransform>();
				}
			}
		}

		#endregion

		#region MyRegion

		/// <summary>
		/// 只能看向goal的水平方向角度
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="pos"></param>
		public static void LookAt_2D(this Transform trans, Vector3 pos)
		{
			// Moves the target to this transform's own height so that only yaw changes; at y = 2,
			// looking at (5, 9, 5) aims at (5, 2, 5).
			var followTarget = new Vector3(pos.x, trans.position.y, pos.z);
			trans.LookAt(followTarget);
		}

		public static void LookAtDir(this Transform trans, Vector3 dir)
		{
			// Turns the direction into a world point relative to the current position, because
			// LookAt takes a point.
			var followTarget = trans.position + dir;
			trans.LookAt(followTarget);
		}

		public static void LookAtDir_2D(this Transform trans, Vector3 dir)
		{
			var followTarget = trans.position + dir;
			// Flattening the target to the current height removes pitch, so only the horizontal
			// part of dir sets the facing.
			followTarget.y = trans.position.y;

			trans.LookAt(followTarget);
		}

		#endregion

		public static void WrappedSetParent(this RectTransform rectTrans, Transform parent)
		{
			// The anchored position is read before SetParent, which keeps the world position, and
			// is written back afterwards. The element therefore keeps the same offset from its
			// anchors in the new parent rather than the same world spot.
			var newPos = rectTrans.anchoredPosition;
			rectTrans.SetParent(parent);
			var childRect = rectTrans.GetComponent<RectTransform>();
			childRect.anchoredPosition = newPos;
		}

		public static void SetPositionX(this Transform t, float newX)
		{
			t.position = new Vector3(newX, t.position.y, t.position.z);
		}

		public static void SetPositionY(this Transform t, float newY)
		{
			t.position = new Vector3(t.position.x, newY, t.position.z);
		}

		public static void SetPositionZ(this Transform t, float newZ)
		{
			t.position = new Vector3(t.position.x, t.position.y, newZ);
		}

		public static float GetPositionX(this Transform t)
		{
			return t.position.x;
		}

		public static float GetPositionY(this Transform t)
		{
			return t.position.y;
		}

		public static float GetPositionZ(this Transform t)
		{
			return t.position.z;
		}

		/// <summary>
		/// 获取某个节点的所有子节点中名称等于childName的子节点
		/// </summary>
		/// <param name="root"></param>
		/// <param name="childName"></param>
		/// <returns></returns>
		public static List<Transform> GetChilds(this Transform root, string childName)
		{
			// Only direct children are checked; deeper descendants with the same name are not
			// included. The list is empty when none match.
			var allChilds = new List<Transform>();
			for (var i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == childName)
				{
					allChilds.Add(root.GetChild(i));
				}
			}

			return allChilds;
		}

		public static List<Transform> GetChilds(this Transform root)
		{
			var allChilds = new List<Transform>();
			for (var i = 0; i < root.childCount; i++)
			{
				allChilds.Add(root.GetChild(i));
			}

			return allChilds;
		}

		public static Transform GetChildContainName(this Transform root, string containName)
		{
			for (var i = 0; i < root.childCount; i++)
			{
				// This is a case-sensitive substring match that returns the first match in sibling
				// order; an empty containName matches the first child.
				if (root.GetChild(i).name.Contains(containName))
				{
					return root.GetChild(i);
				}
			}

			return null;
		}

		public static Transform GetChildWithName(this Transform root, string trName)
		{
			for (var i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == trName)
				{
					return root.GetChild(i);
				}
			}

			return null;
		}

		/// <summary>
		/// 获取某个节点的所有子节点中名称包含containName的子节点
		/// </summary>
		/// <param name="root"></param>
		/// <param name="containName"></param>
		/// <returns></returns>
		public static List<Transform> GetChildsContainName(this Transform root, string containName)
		{
			// Substring matching over direct children that collects every match in sibling order,
			// not just the first.
			var allChilds = new List<Transform>();
			for (var i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name.Contains(containName))
				{
					allChilds.Add(root.GetChild(i));
				}
			}

			return allChilds;
		}
	}
}
