/*
 * Holds the game's sound clips as public fields and mutes or unmutes effects and music through
 * SoundManager from the saved settings. At startup, each field named in m_AudioPropertyName has
 * its clip swapped for a silent one-sample placeholder. Inicialize later loads the real clip from
 * Resources when it is given that placeholder. m_AudioPropertyName and m_AudioUrl are parallel
 * lists, so the URL at index i belongs to the field named at index i.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Assets.Scripts.Data;
using Assets.Scripts.Core.Dough;

namespace Assets.Scripts.Data
{
public class SoundModel : MonoBehaviour 
{

	[SerializeField]
	[HideInInspector]
	private bool _release;
	public static SoundModel Instance;
	public List<AudioClip> _IgnoreListOnBuild;

	public List<string> m_AudioPropertyName = new List<string>();
	public List<string> m_AudioUrl = new List<string>();
	/// <summary>
	/// Maps each placeholder made in Awake to its Resources path. Awake fills it and Inicialize
	/// reads it.
	/// </summary>
	private Dictionary<AudioClip,string> m_EmptyAudioAndUrl = new Dictionary<AudioClip, string>();

    /*******************************
     * Build Editor
     ******************************/
   public bool Release;

   [Header ("Music")]
   public AudioClip Music;

   [Header ("UI")]
   public AudioClip ButtonClick;
   public AudioClip AchievementAcquired;
   public AudioClip LockedCharacter;
   public AudioClip UnlockCharacter;
   public AudioClip UpgradeBought;
   public AudioClip PlayerUpgradeComplete;
   public AudioClip InsufficientFunds;
   public AudioClip CoinOneTime;
   public AudioClip CoinThreeTimes;
   public AudioClip CurrencyPop;
   public AudioClip PiggyBankBreak;
   public AudioClip PiggyShaking;
   public AudioClip Coins;
   public AudioClip Reward;
   public AudioClip LuckyWheelTick;

   [Header ("Effects")]
   public AudioClip EffectLabLightning;
   public AudioClip EffectLabDraw;
   public AudioClip EffectBuildStart;
   public AudioClip EffectBuildDone;

   public AudioClip EffectLargeBall;
   public AudioClip EffectSmallBall;
   public AudioClip EffectIce;
   public AudioClip EffectBubblegum;
   public AudioClip EffectSlime;
   public AudioClip EffectGrow;
   public AudioClip EffectShrink;
   public AudioClip EffectGypsum;
   public AudioClip EffectHelm;
   public AudioClip EffectJump;
   public AudioClip EffectReverse;
   public AudioClip EffectSpeed;
   public AudioClip EffectStrength;
   public AudioClip EffectInvisible;
   public AudioClip EffectWeakness;
   public AudioClip EffectCash;
   public AudioClip EffectFart;
   public AudioClip EffectAffectedByFart;
   public AudioClip EffectShield;
   public AudioClip EffectAffectedByPunch;
   public AudioClip EffectBoot;
   public AudioClip EffectToiletBell;
   public AudioClip EffectExplosion;
   public AudioClip EffectPlayerEliminated;
   public AudioClip EffectIncreaseStat;
   public AudioClip EffectDecreaseStat;
   public AudioClip EffectPoison;
   public AudioClip EffectRevive;
   public AudioClip PowerUp,PowerDown;

   [Header ("Level")]
   public AudioClip MatchStart;
   public AudioClip BallHit;
   public AudioClip BallPlayerHit;
   public AudioClip Jump;
   public AudioClip Goal;
   public AudioClip Kick;
   public AudioClip CrossBarHit;
   public AudioClip BallKick;
   public AudioClip CrossBar;
   public AudioClip Referee;
   public AudioClip Cheer;
   public AudioClip MatchWon;
   public AudioClip MatchLost;
   public AudioClip TournamentWon;

    /// <summary>
    /// Mutes effects when disabled, stores the choice in the application data and saves it, so
    /// Start reapplies it.
    /// </summary>
    public void SetIsSoundEnabled(bool isSoundEnabled)
    {
        SoundManager.MuteSFX(!isSoundEnabled);
        GlobalData.ApplicationData.SoundEnabled = isSoundEnabled;
        GlobalData.ApplicationDS.Save();
    }
    
    public void SetIsMusicEnabled(bool isMusicEnabled)
    {
        SoundManager.MuteMusic(!isMusicEnabled);
        GlobalData.ApplicationData.MusicEnabled = isMusicEnabled;
        GlobalData.ApplicationDS.Save();
    }

	void Awake()
	{
		Instance = this;
        System.Type type = this.GetType();
        // GetFields returns only public fields, so only public AudioClip fields can be swapped.
        // The FieldType check skips fields of other types.
        FieldInfo[] props = type.GetFields();
        foreach (FieldInfo prop in props) 
		{	
			AudioClip p = prop.GetValue(this) as AudioClip;
			if (prop.FieldType == typeof(AudioClip) && !_IgnoreListOnBuild.Contains(p))
            {
				// For example, if m_AudioPropertyName holds "Goal" at index 2, the Goal field gets
				// a placeholder mapped to m_AudioUrl[2]. Fields that are not listed keep their
				// assigned clip.
				int i = m_AudioPropertyName.IndexOf(prop.Name);
                if(i != -1)
                {
                    // Makes a clip with one sample, one channel and frequency 1 that is not
                    // streamed. SetData fills it with a single zero, so it plays silence.
                    AudioClip _emptyAudio = AudioClip.Create("empty", 1, 1, 1, false);
                    float[] data = new float[1];
                    _emptyAudio.SetData(data, 0);
                    m_EmptyAudioAndUrl[_emptyAudio] = m_AudioUrl[i];
                    prop.SetValue(this, _emptyAudio);
                }
			}
		}
	}

	void Start()
	{
        SoundManager.MuteSFX(!GlobalData.ApplicationData.SoundEnabled);
        SoundManager.MuteMusic(!GlobalData.ApplicationData.MusicEnabled);
    }

	public AudioClip Inicialize (AudioClip audio)
	{
		// The argument must be a placeholder made in Awake; any other clip is not a key, and the
		// dictionary indexer throws KeyNotFoundException.
		string url = m_EmptyAudioAndUrl[audio];
		// IndexOf takes the first entry with this URL, and the name at that index picks the field
		// that receives the loaded clip.
		int Index = m_AudioUrl.IndexOf (url);
		System.Type type = this.GetType ();
		FieldInfo prop = type.GetField (m_AudioPropertyName [Index]); 
		audio = Resources.Load<AudioClip>(url);
		// Writing the loaded clip back means later reads of the field get the real clip, while the
		// placeholder stays in the dictionary.
		prop.SetValue (this, audio);
		return audio;
	}


}
}
