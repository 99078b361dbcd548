using System;
using UnityEngine;
using UnityEngine.Purchasing;
using MoreMountains.Tools;

/// <summary>
/// Kept across scenes: the player's progress (the save), sign-in through the platform's Social
/// service, the achievements and the "no ads" purchase.
/// </summary>
public class MultiplayManager : PersistentSingleton<MultiplayManager>
{
    public const string NoAdsProductId = "no_ads";
    /// the page the privacy policy button opens
    public string PrivacyPolicyURL = "";

    public CSaveGame mProgress;

    public bool Authenticated
    {
        get { return Social.localUser.authenticated; }
    }

    protected override void Awake()
    {
        base.Awake();
        mProgress = CSaveGame.LoadFromDisk();
        MMAchievementManager.LoadAchievementList();
        MMAchievementManager.LoadSavedAchievements();
    }

    /// <summary>
    /// Writes the progress to disk and tells the listeners to save (the achievements among them).
    /// </summary>
    public void SaveProgress()
    {
        mProgress.SaveToDisk();
        MMEventManager.TriggerEvent(new MMGameEvent("Save"));
    }

    public void SocialLogin()
    {
        Social.localUser.Authenticate(success => Debug.Log("Sign-in: " + success));
    }

    public void SignOut()
    {
        Social.SignOut();
    }

    /// <summary>
    /// Shows the platform's achievements once signed in, and signs in first otherwise.
    /// </summary>
    public void GoGameCenter()
    {
        if (Authenticated)
            Social.ShowAchievementsUI();
        else
            SocialLogin();
    }

    public void GoPlaygames()
    {
        GoGameCenter();
    }

    public void PRIVACY_POLICY()
    {
        Application.OpenURL(PrivacyPolicyURL);
    }

    /// <summary>
    /// Reports a stage's score (the collected gems packed as bits) to the board named after it,
    /// once signed in.
    /// </summary>
    public void ReportSecretFound(string category, string stageName, long score)
    {
        if (!Authenticated)
            return;
        Social.ReportScore(score, category + " " + stageName, success => { });
    }

    /// <summary>
    /// Unlocks the achievements whose save counters reached their goals.
    /// </summary>
    public void UnlockAchievement()
    {
        CSaveGame.SaveData data = mProgress.data;
        if (data.Mochipa5Win >= 5)
            Unlock("Mochipa5Win");
        if (data.LottoPuzzle123456)
            Unlock("LottoPuzzle123456");
        if (data.Stage3_6DirectClear)
            Unlock("Stage3_6DirectClear");
    }

    void Unlock(string achievementID)
    {
        MMAchievementManager.UnlockAchievement(achievementID);
        if (Authenticated)
        {
            Social.ReportProgress(achievementID, 100.0, success => { });
        }
    }

    /// <summary>
    /// Buys "no ads" from the store; only a paid purchase removes the ads, and it is saved.
    /// </summary>
    public void BuyNonConsumable()
    {
        Store.InitiatePurchase(NoAdsProductId, OnPurchased, OnPurchaseFailed);
    }

    void OnPurchased(string productId)
    {
        mProgress.data.bNoAds = true;
        SaveProgress();
    }

    void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase of " + productId + " failed: " + reason);
    }
}
