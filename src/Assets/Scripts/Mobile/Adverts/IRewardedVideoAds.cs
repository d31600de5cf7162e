/*
 * Contract for rewarded video adverts: load, show when ready, and signals reporting load-state
 * changes and watch results, each optionally keyed by an ad tag.
 */
using strange.extensions.signal.impl;

namespace DorlaVia.Adverts
{
	  public interface IRewardedVideoAds
	  {
		    void Load(string adTag = null);

		    bool ShowIfReady(string uniqueVideoID, string adTag = null);

		    bool IsLoaded(string adTag = null);

		    Signal<bool> OnVideoLoadedChangeSignal { get; }
		    Signal<string, bool> OnVideoWatchResultSignal { get; }
	  }
}
