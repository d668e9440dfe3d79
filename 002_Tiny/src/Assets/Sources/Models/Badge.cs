/*
 * Holds a badge's icon and element color as two settable strings.
 */
namespace Assets.Sources.Models
{
		public class Badge
		{
			public string Icon { get; set; }
			public string ElementColor { get; set; }
		}
}
