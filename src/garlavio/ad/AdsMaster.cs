/*
 * Holds AdSettings, the two debug flags the AdMob loaders read, and AdsMaster, which reads
 * settings and config lazily from JSON text assets and caches them for later calls. AdmobProvider
 * builds the plain ad request that every AdMob load sends.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace garlavio.ad
{
    [Serializable]
    public class AdSettings
    {
        public bool admobDebug;
        public bool useAdmobTestAds;
    }

    /// <summary>
    /// The ad settings and config, read once from the project's data (Resources/AdSettings and
    /// Resources/AdConfig). A config of an unsupported version gives no ad units.
    /// </summary>
    public static class AdsMaster
    {
        private static AdConfig _config;
        private static AdSettings _settings;

        public static AdConfig config
        {
            get
            {
                if (_config == null)
                {
                    _config = Read<AdConfig>("AdConfig");
                    // A config that is read but not supported is replaced by a new one and cached,
                    // so the warning is logged only once.
                    if (!_config.IsSupported)
                    {
                        Debug.LogWarning("Ad config version " + _config.version + " is not supported");
                        _config = new AdConfig();
                    }
                }
                return _config;
            }
        }

        public static AdSettings settings
        {
            get
            {
                if (_settings == null)
                    _settings = Read<AdSettings>("AdSettings");
                return _settings;
            }
        }

        static T Read<T>(string path) where T : new()
        {
            TextAsset data = Resources.Load<TextAsset>(path);
            // A missing asset gives a new T with default fields, so missing settings leave both
            // flags false.
            return data == null ? new T() : JsonUtility.FromJson<T>(data.text);
        }
    }

    public static class AdmobProvider
    {
        public static AdRequest CreateAdRequest()
        {
            return new AdRequest.Builder().Build();
        }
    }
}
