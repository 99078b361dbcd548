/*
 * Keeps the game's persistent progress in a SaveData object, stored in PlayerPrefs under
 * PlayerPrefsKey as JsonUtility JSON passed through Etc.EncryptText with the class key.
 * LoadFromDisk reads that string and hands it to FromString, which decrypts it, deserializes it
 * and restores the accumulated play time; a missing value or any exception gives a fresh default
 * save instead. Play time is the milliseconds kept in data plus the wall-clock time since this
 * object was created or loaded. SaveToDisk folds that total back into data before encrypting and
 * writing.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

public class CSaveGame {
		
	/// <summary>
	/// Shared by ToString and FromString, the only places here that encrypt and decrypt save text.
	/// </summary>
	private static string key = "YOUR_SAVE_ENCRYPTION_KEY";

    /// <summary>
    /// PlayerPrefs entry read by LoadFromDisk and written by SaveToDisk; because it is public and
    /// static, changing it redirects both.
    /// </summary>
    public static string PlayerPrefsKey = "gamestate";
    /// <summary>
    /// mPlayingTime holds play time from earlier sessions and mLoadedTime marks when this session
    /// started; TotalPlayingTime adds the two.
    /// </summary>
    private TimeSpan mPlayingTime;
    private DateTime mLoadedTime;
    public SaveData data;

    //이 값은 디스크에 저장이 된 문자열또 한 목적이 있습니다.
    public string json;

    

    /// <summary>
    /// A new save starts with default SaveData and zero accumulated time, counting play time from
    /// this moment.
    /// </summary>
    public CSaveGame()
    {
        data = new SaveData();
        mLoadedTime = DateTime.Now;
    }

    /// <summary>
    /// Decodes with Encoding.Default to match ToBytes; that encoding is platform-dependent, so the
    /// bytes round-trip reliably only on the same platform.
    /// </summary>
    public static CSaveGame FromBytes(byte[] b)
    {
		return FromString(Encoding.Default.GetString (b));
    }
    public byte[] ToBytes()
    {
        return Encoding.Default.GetBytes(ToString());
    }

    /// <summary>
    /// Returns the exact text last written by SaveToDisk; json stays null until SaveToDisk has run
    /// on this instance, and GetBytes throws on a null string.
    /// </summary>
    public byte[] ToBytesFromDiskString()
    {
        return Encoding.Default.GetBytes(json);
    }    

    /// <summary>
    /// Overridden to return the encrypted JSON rather than a readable description, which ToBytes
    /// and SaveToDisk depend on.
    /// </summary>
    public override string ToString()
    {
        string s = UnityEngine.JsonUtility.ToJson(data);
        return Etc.EncryptText(s, key); 
    }

    /// <summary>
    /// Example: loaded with 60000 stored milliseconds and read 30 seconds later, this returns 90
    /// seconds.
    /// </summary>
    public TimeSpan TotalPlayingTime
    {
        get
        {
            TimeSpan elapsed = DateTime.Now.Subtract(mLoadedTime);
            return mPlayingTime.Add(elapsed);
        }
    }
    
    /// <summary>
    /// Both an empty entry and a decrypt or parse exception yield a fresh save, so an unreadable
    /// save restarts progress without any error being reported.
    /// </summary>
    public static CSaveGame LoadFromDisk()
    {
        string s = PlayerPrefs.GetString(PlayerPrefsKey, string.Empty);
        if (string.IsNullOrEmpty(s))
        {
            return new CSaveGame();
        }
        else
        {
            try
            {
                return FromString(s);
            }
            catch (Exception)
            {
                return new CSaveGame();
            }
        }
    }

    //이 데이터는 저장이 되는 문자열 그대로를 로드하여 암호를 풀고 객체로 되돌립니다. 
    public static CSaveGame FromString(string s) {
		// The constructor's default data is replaced just below; FromString does not catch, so
		// failures propagate to the caller.
		CSaveGame g = new CSaveGame();
		g.data = UnityEngine.JsonUtility.FromJson<SaveData>(Etc.DecryptText(s, key));

        // A stored value of zero or below gives zero accumulated time.
        if (g.data.TotalMilliseconds > 0) {
            g.mPlayingTime = TimeSpan.FromMilliseconds(g.data.TotalMilliseconds);
        } else {
            g.mPlayingTime = new TimeSpan();
        }

        // Restarts the session clock so TotalPlayingTime counts from the moment of loading.
        g.mLoadedTime = DateTime.Now;
        return g;
    }

    //현재의 객체의 데이터를 암호화해서 디스크에 저장합니다.
    public void SaveToDisk()
    {
        // mLoadedTime is not reset, so each save writes stored time plus all time since loading,
        // and repeated saves never count the same interval twice.
        data.TotalMilliseconds = TotalPlayingTime.TotalMilliseconds;
        json = ToString();
        PlayerPrefs.SetString(PlayerPrefsKey, json);
    }


    /// <summary>
    /// Serializable with public fields so JsonUtility includes every field in the JSON.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public string playerID;
        public double TotalMilliseconds;
        public int iRandomCounting = 0;
        public bool bNoAds;
        public bool JoystickOn;

        public int EndChapter = 0;

        public bool SoundOn = true;

        /// <summary>
        /// Array lengths are fixed here; clear() zeroes the contents but never resizes them.
        /// </summary>
        public int[] StageDeathCont = new int[24];
        public bool[] bGetJewelry = new bool[72];
        public bool[] bGetChapterJewelry = new bool[4];
        public bool[] bStageClear = new bool[24];

        public int ClearCount = 0;
        public int GetStarCount = 0;
        public int DeathCount = 0;
        public int SwimmingCount = 0;
        public int LadderCount = 0;
        public int OneStageRestartCount = 0;
        public int SharkDeathCount = 0;
        public bool LottoPuzzle123456;
        public int Mochipa5Win = 0;

        public int RestartGamboyCount = 0;
        public bool[] GetGoldStarCount = new bool[4] { false,false,false,false};
        public bool Stage3_6DirectClear = false;
        public int PuckInWaterCount = 0;
        public int OneSpringJumpCount = 0;

        /// <summary>
        /// Calling clear() here makes the field initializers and clear() agree; clear() can also be
        /// called later to reset progress, including playerID.
        /// </summary>
        public SaveData()
        {
            clear();
        }

        public void clear()
        {
            TotalMilliseconds = 0;
            playerID = Ids.Default_Player_Id;

            for (int i = 0; i < StageDeathCont.Length; i++)
                StageDeathCont[i] = 0;

            for (int i = 0; i < bGetJewelry.Length; i++)
                bGetJewelry[i] = false;

            for (int i = 0; i < bGetChapterJewelry.Length; i++)
                bGetChapterJewelry[i] = false;

            for (int i = 0; i < bStageClear.Length; i++)
                bStageClear[i] = false;

            for (int i = 0; i < GetGoldStarCount.Length; i++)
                GetGoldStarCount[i] = false;

            bNoAds = false;
            JoystickOn = false;
           
            EndChapter = 0;
            SoundOn = true;

            ClearCount = 0;
            GetStarCount = 0;
            DeathCount = 0;
            SwimmingCount = 0;
            LadderCount = 0;
            OneStageRestartCount = 0;
            SharkDeathCount = 0;
            LottoPuzzle123456 = false;
            Mochipa5Win = 0;
            RestartGamboyCount = 0;

            Stage3_6DirectClear = false;
            PuckInWaterCount = 0;
            OneSpringJumpCount = 0;
        }

    }

}
