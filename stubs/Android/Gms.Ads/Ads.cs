// Stand-in for Google Mobile Ads (Xamarin.GooglePlayServices.Ads: Android.Gms.Ads, Android.Gms.Ads.Reward):
// only the members the project calls. No ad ever loads: each load request ends, on the UI thread, in
// the listener's failed-to-load callback (no fill).
using Android.Content;
using Android.Gms.Ads.Reward;

namespace Android.Gms.Ads
{
	public static class MobileAds
	{
		public static void Initialize(Context context, string applicationCode)
		{
		}

		public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => new RewardedVideoAd();
	}

	public class AdRequest : Java.Lang.Object
	{
		public const int ErrorCodeNoFill = 3;

		AdRequest() { }

		public class Builder : Java.Lang.Object
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public abstract class AdListener : Java.Lang.Object
	{
		public virtual void OnAdLoaded() { }
		public virtual void OnAdFailedToLoad(int errorCode) { }
		public virtual void OnAdOpened() { }
		public virtual void OnAdLeftApplication() { }
		public virtual void OnAdClosed() { }
	}

	public sealed class InterstitialAd : Java.Lang.Object
	{
		public InterstitialAd(Context context) { }

		public string AdUnitId { get; set; }
		public AdListener AdListener { get; set; }
		public bool IsLoaded => false;
		public bool IsLoading { get; private set; }

		public void LoadAd(AdRequest request)
		{
			IsLoading = true;
			DeviceRuntime.Post(() =>
			{
				IsLoading = false;
				AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill);
			});
		}

		/// <summary>Nothing loaded, nothing shown.</summary>
		public void Show()
		{
		}
	}
}

namespace Android.Gms.Ads.Reward
{
	public interface IRewardItem
	{
		string Type { get; }
		int Amount { get; }
	}

	public interface IRewardedVideoAdListener
	{
		void OnRewarded(IRewardItem reward);
		void OnRewardedVideoAdClosed();
		void OnRewardedVideoAdFailedToLoad(int errorCode);
		void OnRewardedVideoAdLeftApplication();
		void OnRewardedVideoAdLoaded();
		void OnRewardedVideoAdOpened();
		void OnRewardedVideoCompleted();
		void OnRewardedVideoStarted();
	}

	public interface IRewardedVideoAd
	{
		IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
		bool IsLoaded { get; }
		void LoadAd(string adUnitId, AdRequest request);
		void Show();
		void Resume(Context context);
		void Pause(Context context);
		void Destroy(Context context);
	}

	internal sealed class RewardedVideoAd : Java.Lang.Object, IRewardedVideoAd
	{
		bool m_Destroyed;

		public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
		public bool IsLoaded => false;

		public void LoadAd(string adUnitId, AdRequest request)
			=> DeviceRuntime.Post(() =>
			{
				if (!m_Destroyed)
					RewardedVideoAdListener?.OnRewardedVideoAdFailedToLoad(AdRequest.ErrorCodeNoFill);
			});

		public void Show() { }
		public void Resume(Context context) { }
		public void Pause(Context context) { }
		public void Destroy(Context context) => m_Destroyed = true;
	}
}
