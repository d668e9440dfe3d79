/*
 * Abstract ad-wide settings: personalized-ad blocking, the iOS IDFA request, and disposal.
 */
using System;

namespace FenvaDex.Union {
	public abstract class LGAbsAdTools : IDisposable {
		public abstract void BlockPersonalizedAds(bool block);

		public abstract void iOS_RequireIDFA(Action<bool, string> requireCallback);

		public abstract void Dispose();
	}
}
