/*
 * Reports a dislike choice as its position and text, or a cancel with no data.
 */
namespace FenvaDex.Union
{
    public interface ILGDislikeInteractionCallback
    {
        void OnSelected(int position, string value);

        void OnCancel();
    }
}
