// Stand-in for the Google Mobile Ads plug-in: no ad network behind it. Every request is filled at the
// next frame, and what would be on the screen is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> keywords = new List<string>();
		public List<string> testDevices = new List<string>();

		public class Builder
		{
			private AdRequest request = new AdRequest();

			public Builder AddKeyword(string keyword)
			{
				request.keywords.Add(keyword);
				return this;
			}

			public Builder AddTestDevice(string deviceId)
			{
				request.testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return request;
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

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Ad
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		protected bool loaded;

		public void LoadAd(AdRequest request)
		{
			// Every load succeeds a frame later and AdFailedToLoad never fires. The real plug-in
			// fetches the ad over the network and can fail.
			PlayerLoop.nextFrame.Add(() => {
				loaded = true;
				Raise(AdLoaded);
			});
		}

		public virtual void Destroy()
		{
			loaded = false;
		}

		/// <summary>As a player who looks at the ad and closes it.</summary>
		protected void OpenAndClose()
		{
			Raise(AdOpened);
			Raise(AdClosing);
			Raise(AdClosed);
		}

		private void Raise(EventHandler<EventArgs> handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void Show()
		{
			Console.WriteLine("[ads] banner shown");
		}

		public void Hide()
		{
			Console.WriteLine("[ads] banner hidden");
		}

		public override void Destroy()
		{
			base.Destroy();
			Console.WriteLine("[ads] banner destroyed");
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId)
		{
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Console.WriteLine("[ads] interstitial shown");
			// All three events fire inside Show, whereas the real ad stays up until the player
			// closes it.
			OpenAndClose();
		}
	}
}
