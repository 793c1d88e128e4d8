// Plain stand-in for Google Mobile Ads (not the real SDK): no network and no real ads; what a player
// would see is printed as one line.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Console.WriteLine("ads: SDK initialised");
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class BannerView
	{
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("ads: banner shown at " + position);
		}

		public void Destroy()
		{
			Console.WriteLine("ads: banner gone");
		}
	}

	// A full-screen ad: loaded, then shown once.
	public class FullScreenAd
	{
		readonly string kind;
		protected bool loaded;

		protected FullScreenAd(string kind)
		{
			this.kind = kind;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				Console.WriteLine("ads: " + kind + " shown");
			}
			loaded = false;
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId) : base("interstitial")
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		RewardBasedVideoAd() : base("rewarded video")
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
		}
	}
}
