/*
 * Setting enums for the highlighting system: antialiasing, blur directions, easing curves,
 * highlighter modes, loop modes and renderer filtering.
 */
namespace HighlightingSystem
{
	/// <summary>
	/// Antialiasing setting for rendering highlighting
	/// </summary>
	public enum AntiAliasing
	{
		QualitySettings = 0,
		Disabled = 1,
		MSAA2x = 2,
		MSAA4x = 3,
		MSAA8x = 4
	}

	public enum BlurDirections
	{
		Diagonal = 0,
		Straight = 1,
		All = 2
	}

	public enum Easing
	{
		Linear = 0,
		QuadIn = 1,
		QuadOut = 2,
		QuadInOut = 3,
		CubicIn = 4,
		CubicOut = 5,
		CubicInOut = 6,
		SineIn = 7,
		SineOut = 8,
		SineInOut = 9
	}

	public enum HighlighterMode
	{
		/// <summary>
		/// Disabled is -1, so default(HighlighterMode) is Default.
		/// </summary>
		Disabled = -1,
		Default = 0,
		Overlay = 1,
		Occluder = 2
	}

	public enum LoopMode
	{
		Once = 0,
		Loop = 1,
		PingPong = 2,
		ClampForever = 3
	}

	public enum RendererFilterMode
	{
		None = 0,
		Include = 1,
		Exclude = 2
	}
}
