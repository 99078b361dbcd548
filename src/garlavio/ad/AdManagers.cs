/*
 * Turns each ad unit that the subclass reads from config into a loader component on this
 * GameObject, then keeps the loaders requesting. Start requests from all of them, every loader's
 * Closed event requests from all again, and a Show that finds nothing loaded does the same. Show
 * uses the first loaded loader in config order. The rewarded subclass merges every loader's
 * Completed event into one Rewarded event, and the banner subclass hides all loaders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace garlavio.ad
{
    /// <summary>
    /// Makes one loader per unit of the config, asks each for an ad, and shows the first loaded.
    /// </summary>
    public abstract class AdManager<TUnit, TLoader> : MonoBehaviour where TUnit : BaseAdUnit where TLoader : AdLoader<TUnit>
    {
        /// <summary>
        /// Filled only in Start, in the order GetAdUnitsFromConfigs returns, and that order decides
        /// which ad Show prefers.
        /// </summary>
        protected readonly List<TLoader> loaders = new List<TLoader>();

        protected abstract ProviderID providerId { get; }

        protected abstract List<TUnit> GetAdUnitsFromConfigs();

        protected virtual void Start()
        {
            foreach (TUnit unit in GetAdUnitsFromConfigs())
            {
                TLoader loader = gameObject.AddComponent<TLoader>();
                loader.Init(unit);
                loader.Closed += RequestAll;
                loaders.Add(loader);
            }
            RequestAll();
        }

        public void RequestAll()
        {
            foreach (TLoader loader in loaders)
            {
                loader.Request();
            }
        }

        /// <summary>
        /// Shows the first loaded ad; with none loaded, asks again and answers false.
        /// </summary>
        public virtual bool Show()
        {
            // Example: with loaders A, B and C where only B and C are loaded, B is shown and C
            // stays loaded.
            TLoader loaded = loaders.Find(loader => loader.IsLoaded);
            if (loaded == null)
            {
                Debug.Log(providerId + ": no ad loaded");
                RequestAll();
                return false;
            }
            return loaded.Show();
        }
    }

    public abstract class RewardedManager<TUnit, TLoader> : AdManager<TUnit, TLoader> where TUnit : BaseAdUnit where TLoader : RewardedLoader<TUnit>
    {
        /// raised when a shown ad was watched to its end
        public event Action Rewarded;

        protected override void Start()
        {
            // base.Start must run first because it fills loaders; subscribing before it would find
            // the list empty.
            base.Start();
            foreach (TLoader loader in loaders)
            {
                // One handler per loader, so Rewarded fires once for whichever loader completes.
                loader.Completed += () =>
                {
                    if (Rewarded != null)
                        Rewarded();
                };
            }
        }
    }

    public abstract class InterstitialManager<TUnit, TLoader> : AdManager<TUnit, TLoader> where TUnit : BaseAdUnit where TLoader : InterstitialLoader<TUnit>
    {
    }

    public abstract class BannerManager<TUnit, TLoader> : AdManager<TUnit, TLoader> where TUnit : BannerAdUnit where TLoader : BannerLoader<TUnit>
    {
        public void Hide()
        {
            foreach (TLoader loader in loaders)
            {
                loader.Hide();
            }
        }
    }
}
