using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions that can be used for ad banners.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The bottom-right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// The center of the screen.
        /// </summary>
        Center
    }

    /// <summary>
    /// Enum for ad native template types
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// AdMob custom template based native ad, available for banner and interstitial ads
        /// </summary>
        CustomTemplate
    };

    /// <summary>
    /// Unknown is declared first, so it is 0 and the default for an unset Gender.
    /// </summary>
    public enum Gender {
        Unknown,
        Male,
        Female
     }

}
