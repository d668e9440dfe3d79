/*
 * Gives the guide UI its view model; it adds nothing to ViewModelBase.
 */
namespace Tiny.Gamelogic
{
	using Tiny.UIFrame;

	public class GuideModel : ViewModelBase
	{

	}
}
