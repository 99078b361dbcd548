using System;
using UnityEngine;

namespace garlavio.ad
{
    /// <summary>
    /// Loads and shows the ads of one unit. A provider's loader sends the request and shows the
    /// ad; the provider's answers come back through the Did* callbacks.
    /// </summary>
    public abstract class AdLoader<TUnit> : MonoBehaviour where TUnit : BaseAdUnit
    {
        public TUnit AdUnit { get; private set; }
        public bool IsLoaded { get; private set; }
        public bool IsLoading { get; private set; }
        bool isShowing;

        /// raised when a shown ad is closed
        public event Action Closed;

        protected abstract ProviderID providerId { get; }

        public void Init(TUnit adUnit)
        {
            AdUnit = adUnit;
            OnAwake();
        }

        /// <summary>
        /// Asks for an ad, unless one is loaded, on its way or still shown.
        /// </summary>
        public void Request()
        {
            if (IsLoaded || IsLoading || isShowing)
                return;
            IsLoading = true;
            OnSendRequest();
        }

        /// <summary>
        /// Shows the loaded ad; false when none is loaded.
        /// </summary>
        public bool Show()
        {
            if (!IsLoaded)
                return false;
            IsLoaded = false;
            isShowing = true;
            OnShow();
            return true;
        }

        protected virtual void OnAwake()
        {
        }

        protected abstract void OnSendRequest();
        protected abstract void OnShow();
        protected abstract void OnDisposeAd();

        protected void DidLoaded()
        {
            IsLoading = false;
            IsLoaded = true;
        }

        protected void DidFailedToLoad()
        {
            Debug.LogWarning(providerId + " failed to load " + AdUnit.key);
            IsLoading = false;
            IsLoaded = false;
        }

        protected void DidClosed()
        {
            isShowing = false;
            OnDisposeAd();
            if (Closed != null)
                Closed();
        }
    }

    public abstract class RewardedLoader<TUnit> : AdLoader<TUnit> where TUnit : BaseAdUnit
    {
        /// raised when the player watched the ad to its end
        public event Action Completed;

        protected void DidCompleted()
        {
            if (Completed != null)
                Completed();
        }
    }

    public abstract class InterstitialLoader<TUnit> : AdLoader<TUnit> where TUnit : BaseAdUnit
    {
    }

    public abstract class BannerLoader<TUnit> : AdLoader<TUnit> where TUnit : BannerAdUnit
    {
        public abstract void Hide();
    }
}
