/*
 * Attribute for marking fields with editor inspector metadata: the target platform and component
 * type, a display label, an optional platform parameter key, a controller-switch flag and a tip.
 * Every value is readonly and is set only by the constructor.
 */
using System;

namespace FenvaDex.Union {
	[AttributeUsage(AttributeTargets.Field)]
	public class InspectorGameParamsAttribute : Attribute {
		public readonly LGEditorPlatformType PlatformType;

		public readonly LGEditorComponentType ComponentType;

		public readonly string InspectorPropertyLabel;

		public readonly string TargetPlatformParameterKey;

		public readonly string Tip;

		public readonly bool IsControllerSwitch;

		/// <summary>
		/// When the optional arguments are omitted, the parameter key is an empty string, the flag
		/// is false and the tip is null.
		/// </summary>
		public InspectorGameParamsAttribute(LGEditorPlatformType platformType, LGEditorComponentType componentType,
			string inspectorPropertyLabel, string targetPlatformParameterKey = "", bool isControllerSwitch = false,
			string tip = null) {
			PlatformType = platformType;
			ComponentType = componentType;
			InspectorPropertyLabel = inspectorPropertyLabel;
			TargetPlatformParameterKey = targetPlatformParameterKey;
			IsControllerSwitch = isControllerSwitch;
			Tip = tip;
		}
	}
}
