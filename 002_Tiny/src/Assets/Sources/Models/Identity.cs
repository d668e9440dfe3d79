/*
 * Holds a token and a device id as two settable strings.
 */
namespace Assets.Sources.Models
{
		public class Identity
		{
			public string Token { get; set; }
			public string DeviceId { get; set; }
		}
}
