/*
 * Shared request settings for mediation ad loads. The defaults are one ad, deep links allowed,
 * non-express, and orientation 2, which equals ORIENTATION_HORIZONTAL.
 */
namespace FenvaDex.Union
{
    public class LGMediationBaseConfigAdDTO
    {
        public class ExpectedImageSize
        {
            public int Width { get; set; }
            public int Height { get; set; }

            public ExpectedImageSize(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }

        /// <summary>
        /// 视频播放方向，垂直
        /// </summary>
        public const int ORIENTATION_VERTICAL = 1;

        /// <summary>
        /// 视频播放方向，水平
        /// </summary>
        public const int ORIENTATION_HORIZONTAL = 2;

        public bool isExpressAd = false;
        public string android_AdId;
        public string ios_AdId;
        public ExpectedImageSize expectedImageSize;
        public int videoPlayOrientation = 2;
        public bool supDeepLink = true;
        public int requestAdCount = 1;

        /// <summary>
        /// The constructor is protected, so only subclasses such as the reward and full-screen DTOs
        /// can be created. expectedImageSize stays null unless a subclass sets it.
        /// </summary>
        protected LGMediationBaseConfigAdDTO()
        {
        }

        /// <summary>
        /// Returns android_AdId only; ios_AdId is never read here.
        /// </summary>
        public string codeId
        {
            get
            {
                return android_AdId;
            }
        }
    }
}
