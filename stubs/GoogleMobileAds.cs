// Stand-in for the Google Mobile Ads Unity plugin (legacy v3 API, GoogleMobileAds.Api) and its
// AppLovin mediation adapter: a plain stand-in with no network and no ad content. A requested ad
// is loaded a frame later (OnAdLoaded); showing a loaded rewarded video raises OnAdStarted,
// OnAdRewarded and OnAdClosed in turn, as a viewer who watches a blank video to the end; an
// interstitial's Show raises OnAdClosed. Events are raised on the main thread, from the Update of
// a hidden "[GoogleMobileAds]" object. Only the members the game calls, plus MobileAds.NoFill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public static class MobileAds
    {
        /// <summary>Stand-in only (not in the SDK): while true, every ad request fails a frame
        /// later with "No fill", for a host or test that drives the game's retry path.</summary>
        public static bool NoFill;

        public static void Initialize(string appId)
        {
        }
    }

    /// <summary>The hidden runner: runs the ads' queued events one frame after they were queued.</summary>
    public sealed class AdEventRunner : MonoBehaviour
    {
        private static AdEventRunner s_Runner;
        private static readonly List<KeyValuePair<int, Action>> s_Pending = new List<KeyValuePair<int, Action>>();
        // Counts the worlds: a new runner means the host reset the world.
        internal static int Epoch;

        internal static void Ensure()
        {
            if (s_Runner == null) {
                s_Pending.Clear();
                Epoch++;
                var go = new GameObject("[GoogleMobileAds]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<AdEventRunner>();
            }
        }

        internal static void Later(Action action)
        {
            Ensure();
            s_Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private void Update()
        {
            if (s_Runner != this) {
                return;
            }
            int frame = Time.frameCount;
            List<KeyValuePair<int, Action>> due = s_Pending.FindAll(p => p.Key < frame);
            s_Pending.RemoveAll(p => p.Key < frame);
            foreach (KeyValuePair<int, Action> p in due) {
                try {
                    p.Value();
                }
                catch (Exception e) {
                    Debug.LogError("GoogleMobileAds: an ad event handler threw: " + e);
                }
            }
        }
    }

    // The load state that every ad format shares: a request answers a frame later, a newer
    // request or Destroy makes an older answer void.
    internal sealed class AdLoad
    {
        public bool loaded;
        private int m_Request;

        public void Load(object sender, Action onLoaded, Func<EventHandler<AdFailedToLoadEventArgs>> failed)
        {
            int id = ++m_Request;
            loaded = false;
            AdEventRunner.Later(() => {
                if (id != m_Request) {
                    return;
                }
                if (MobileAds.NoFill) {
                    failed()?.Invoke(sender, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
                else {
                    loaded = true;
                    onLoaded?.Invoke();
                }
            });
        }

        /// <summary>Takes the loaded ad for showing; false when none is loaded.</summary>
        public bool Take()
        {
            if (!loaded) {
                return false;
            }
            Cancel();
            return true;
        }

        public void Cancel()
        {
            m_Request++;
            loaded = false;
        }
    }

    public class BannerView
    {
        private readonly AdLoad m_Load = new AdLoad();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            m_Load.Load(this, null, () => OnAdFailedToLoad);
        }

        public void Destroy()
        {
            m_Load.Cancel();
        }
    }

    public class InterstitialAd
    {
        private readonly AdLoad m_Load = new AdLoad();
        private bool m_Destroyed;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (!m_Destroyed) {
                m_Load.Load(this, null, () => OnAdFailedToLoad);
            }
        }

        public bool IsLoaded()
        {
            return m_Load.loaded;
        }

        public void Show()
        {
            if (m_Load.Take()) {
                AdEventRunner.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
            }
        }

        public void Destroy()
        {
            m_Destroyed = true;
            m_Load.Cancel();
        }
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd s_Instance;
        private readonly AdLoad m_Load = new AdLoad();
        private int m_Epoch;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>The singleton; a new one (no handlers, nothing loaded) in each new world.</summary>
        public static RewardBasedVideoAd Instance {
            get {
                AdEventRunner.Ensure();
                if (s_Instance == null || s_Instance.m_Epoch != AdEventRunner.Epoch) {
                    s_Instance = new RewardBasedVideoAd { m_Epoch = AdEventRunner.Epoch };
                }
                return s_Instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_Load.Load(this, () => OnAdLoaded?.Invoke(this, EventArgs.Empty), () => OnAdFailedToLoad);
        }

        public bool IsLoaded()
        {
            return m_Load.loaded;
        }

        public void Show()
        {
            if (m_Load.Take()) {
                AdEventRunner.Later(() => {
                    OnAdStarted?.Invoke(this, EventArgs.Empty);
                    OnAdRewarded?.Invoke(this, new Reward());
                    OnAdClosed?.Invoke(this, EventArgs.Empty);
                });
            }
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void Initialize()
        {
        }
    }
}
