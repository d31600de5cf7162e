/*
 * Contract for banner adverts placed in a top or bottom slot, with alignment and size choices.
 */
using strange.extensions.signal.impl;

namespace DorlaVia.Adverts
{
	  public interface IBannerAds
	  {
		    /// <summary>
		    /// Callers may pass only the position, since alignment and size default to Center and
		    /// Normal.
		    /// </summary>
		    bool ShowBanner(BannerPosition position, BannerAlignment alignment = BannerAlignment.Center, BannerSize size = BannerSize.Normal);

		    void HideBanner(BannerPosition position);

		    bool IsBannerLoaded(BannerPosition position);
	  }

	  public enum BannerPosition
	  {
		    Top,
		    Bottom
	  }

	  public enum BannerAlignment
	  {
		    Center,
		    Left,
		    Right
	  }

	  public enum BannerSize
	  {
		    Small,
		    Normal,
		    Large
	  }

}
