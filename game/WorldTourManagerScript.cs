/*
 * Tracks a timed world tour event and the player's saved progress in PlayerPrefs, through one
 * shared instance created on first request. Init must run first. It sets the event's timing,
 * points and medal gifts. When the stored event number is lower than the new one, it first wipes
 * the stored event progress and the event data file. It then reloads the saved time, score, tour
 * total, ranking and gift flags. Race results go through SetEventTime, which turns a time into
 * points with CalculatePoints and replaces the event's old score in the tour total with the new
 * one. Medal gift methods mark a gift as taken and grant coins, power-up counts or a skin through
 * AwardGift, while the WTR_ methods score each loaded level separately using parameters from
 * WTR_SetEventParams.
 */
using System;
using System.IO;
using UnityEngine;

// A generic class to manage the world tour for future events.
//
[Serializable]
public class WorldTourManagerScript
{
    // Static singleton property
    [NonSerialized]
    static WorldTourManagerScript Instance;
    
    // Events
    int     MAX_POINTS_PER_EVENT;
    int     nEventNumber;
    float   fEventTimeMin;
    float   fEventTimeMax;
    int     nEventPointsMultiplier;

	eGift	eEventBronzeMedalGift;
    eGift   eEventSilverMedalGift;
	eGift	eEventGoldMedalGift;
	eGift	eEventSuperMedalGift;

    float   fTimeForBronzeMedal;
    float   fTimeForSilverMedal;
    float   fTimeForGoldMedal;
    float   fTimeForSuperMedal;

    // Gifts
    bool    HasBronzeMedalGift;
    bool    HasSilverMedalGift;
    bool    HasGoldMedalGift;
    bool    HasSuperMedalGift;

    // State
    float   fEventTime;
    int     nEventScore;
    int     nLastTryEventScore;

    int     nWorldTourScore;
    int     nWorldTourRanking;

    /// <summary>
    /// Player index the skin gift belongs to (0, 1 or 2, chosen in Init), compared with GiftSkinNo
    /// by IsGiftSkin.
    /// </summary>
    int     GiftSkinPlayer;
    int     GiftSkinNo;

    DateTime EventEndDate;

    /// <summary>
    /// Medal number reported by WonNewMedal; zero means no medal is waiting for its gift.
    /// </summary>
    int     nNewMedal;

    // World Tour Race
    int     WTR_MAX_POINTS_PER_EVENT;
    int     WTR_nEventTimeMin; // The min time that you have to beat to get the max points, in seconds.
    int     WTR_nEventTimeMax; // The max time that you have to complete the event in, to get any points, in seconds.
    int     WTR_nEventPointsMultiplier; // The score multiplier for this event

    // Private constructor, no gift skin by default
    WorldTourManagerScript()
    {
        GiftSkinPlayer  =   -1; // No skin
    }

    public static WorldTourManagerScript GetInstance()
    {
        // Every caller gets the same object, so all state is shared. Until Init runs, the numeric
        // fields other than GiftSkinPlayer hold their zero defaults.
        if (Instance == null)   { Instance = new WorldTourManagerScript(); }
        return Instance;
    }
    public virtual bool Init(int _eventNo, int _eventEndDay, int _eventEndMonth, int _eventEndYear,
                          float _eventTimeMin, float _eventTimeMax, object _eventMaxPoints, 
                          int _eventPointsMultiplier, eGift _bronzeMedalGift, eGift _silverMedalGift, eGift _goldMedalGift, 
			       eGift _superMedalGift, object _giftSkinNo, float _bronzeMedalTime,
                          float _silverMedalTime, float _goldMedalTime, float _superMedalTime)
    {
        nEventNumber = _eventNo;
        // Stays false unless the stored event number is below _eventNo. GetInt returns 0 for a
        // missing key, so on a first run any event number above 0 counts as a new event.
        bool bNewEvent = false;

        // Clear out the player prefs here
        if( PlayerPrefs.GetInt("EventNo") < nEventNumber ) // A new event...
        {
            bNewEvent = true;
            PlayerPrefs.SetInt("EVentOn", 1);
            PlayerPrefs.SetInt("EventNo",nEventNumber);

            // Event score
            PlayerPrefs.DeleteKey("WorldTourEvent Time");
            PlayerPrefs.DeleteKey("WorldTourEvent Score");
            PlayerPrefs.DeleteKey("WorldTourEvent Medal");

            // Shop gifts

            PlayerPrefs.DeleteKey("BronzeGift");
            PlayerPrefs.DeleteKey("SilverGift");
            PlayerPrefs.DeleteKey("GoldGift");
            PlayerPrefs.DeleteKey("SuperGift");

            PlayerPrefs.DeleteKey("PlayedEvent");

            // Save
            PlayerPrefs.Save();

            // The stored event file under the persistent data path goes with the keys; the Exists
            // check skips the delete when there is no file.
            if (File.Exists( Application.persistentDataPath + "/WorldTourEvent.dat" ) )                  { File.Delete( Application.persistentDataPath + "/WorldTourEvent.dat" ); }
        }

        // The date at which the world tour event ends.
        SetEventEndDate(_eventEndDay, _eventEndMonth, _eventEndYear);
        
        // These parameters are applied on every call, whether or not the event is new.
        fEventTimeMin       =   _eventTimeMin;
        fEventTimeMax       =   _eventTimeMax;
        // Unboxing cast: _eventMaxPoints must hold a boxed int, or the cast throws
        // InvalidCastException.
        MAX_POINTS_PER_EVENT=   (int) _eventMaxPoints;
        nEventPointsMultiplier =_eventPointsMultiplier;
        eEventBronzeMedalGift  =_bronzeMedalGift;
        eEventSilverMedalGift  =_silverMedalGift;
        eEventGoldMedalGift    =_goldMedalGift;
        eEventSuperMedalGift   =_superMedalGift;

        // Same unboxing rule as the max points: _giftSkinNo must be a boxed int.
        GiftSkinNo          = (int)_giftSkinNo;
        // Skier is checked before surfer, and surfer before sleigher, so the first matching skin
        // type decides. If no medal gift is a skin, GiftSkinPlayer keeps its previous value, which
        // is -1 on a fresh instance.
        if (_bronzeMedalGift == eGift.eSkierSkin || _silverMedalGift == eGift.eSkierSkin || _goldMedalGift   == eGift.eSkierSkin || _superMedalGift  == eGift.eSkierSkin )
        {
            // Gift is a skin...which player?
            GiftSkinPlayer = 0;
        }
        else if( _bronzeMedalGift == eGift.eSurferSkin || _silverMedalGift == eGift.eSurferSkin || _goldMedalGift   == eGift.eSurferSkin || _superMedalGift  == eGift.eSurferSkin  )
        {
            // Gift is a skin...which player?
            GiftSkinPlayer = 1;
        }
        else if( _bronzeMedalGift == eGift.eSleigherSkin || _silverMedalGift == eGift.eSleigherSkin || _goldMedalGift   == eGift.eSleigherSkin || _superMedalGift  == eGift.eSleigherSkin )
        {
            // Gift is a skin...which player?
            GiftSkinPlayer = 2;
        }

        fTimeForBronzeMedal =   _bronzeMedalTime;
        fTimeForSilverMedal =   _silverMedalTime;
        fTimeForGoldMedal   =   _goldMedalTime;
        fTimeForSuperMedal   =   _superMedalTime;

        // Missing keys read as 0. After a new-event wipe, the event time and score therefore start
        // at 0, while WTScore and WTRanking carry over between events.
        fEventTime          = PlayerPrefs.GetFloat("WorldTourEvent Time");
        nEventScore         = PlayerPrefs.GetInt("WorldTourEvent Score");

        nWorldTourScore     = PlayerPrefs.GetInt("WTScore");
        nWorldTourRanking   = PlayerPrefs.GetInt("WTRanking");

        // A gift counts as taken only when its stored value is exactly 1.
        HasBronzeMedalGift  = ( PlayerPrefs.GetInt("BronzeGift") == 1 );
        HasSilverMedalGift  = ( PlayerPrefs.GetInt("SilverGift") == 1 );
        HasGoldMedalGift    = ( PlayerPrefs.GetInt("GoldGift") == 1 );
        HasSuperMedalGift   = ( PlayerPrefs.GetInt("SuperGift") == 1 );

        // No medal is pending right after Init, so AwardGifts returns false until WonNewMedal is
        // called with a positive value.
        nNewMedal = 0;

        Debug.Log ("----------------------- WORLD TOUR INITIALIZED");

        return bNewEvent;
    }

    // Sets the datetime (_day, _month, _year) at which the event ends.
    void SetEventEndDate(int _day, int _month, int _year)
    {
        // The end is midnight at the start of the given day. An invalid day, month or year makes
        // the DateTime constructor throw ArgumentOutOfRangeException.
        EventEndDate = new DateTime(_year, _month, _day);
    }

    public virtual int GetEventNumber() { return nEventNumber; }
     
    public virtual float GetEventTime() { return( fEventTime ); }
    public virtual int GetEventScore() { return( nEventScore ); }
    public virtual int GetLastTryEventScore() { return( nLastTryEventScore ); }
    public virtual int GetWorldTourScore() { return( nWorldTourScore ); }
    public virtual int GetWorldTourRanking() { return nWorldTourRanking; }

    public virtual int CalculatePoints( float _time )
    {
        int pointspercent = 0;

        // points = 100 * (timemax - t) / (tmax - tmin);

        if( _time <= fEventTimeMax )
        {
            if( _time < fEventTimeMin ) // If the time is less than the min time - so win 100%
            {
                pointspercent = MAX_POINTS_PER_EVENT;
            }
            else // Scale between min and max time
            {
                // Points scale linearly and are truncated by the int cast before the multiplier is
                // applied. With min 30, max 60, max points 100 and multiplier 2, a time of 45
                // gives 0.5 * 100 = 50, so 100. A time of 20 gives 200, a time of 70 gives 0, and
                // a time of exactly 30 also reaches the full 100.
                pointspercent = (int)( (fEventTimeMax - _time) / (fEventTimeMax - fEventTimeMin) * MAX_POINTS_PER_EVENT );
            }
        }
        else
        {
            pointspercent = 0;
        }

        // Apply the multiplier
        return( nEventPointsMultiplier * pointspercent);
    }

    // Sets the end time for a race, updates the stats
    //
    public virtual void SetEventTime( float _time )
    {
        // TIMING
        PlayerPrefs.SetFloat("WorldTourEvent Time", _time);
        // The time is kept both under the generic key and under a per-event key built from the
        // event number.
        PlayerPrefs.SetFloat("Event" + nEventNumber.ToString() + " Time", _time);
        PlayerPrefs.Save();

        // Points are computed from the new time before any score fields change.
        nLastTryEventScore = CalculatePoints(_time);
        fEventTime = _time;

        // The old event score must come off before nEventScore is overwritten below. The total
        // then holds only the latest try, so a slower time lowers it.
        nWorldTourScore -= nEventScore; // remove the previous score for this race.
        nWorldTourScore += nLastTryEventScore; // add the last score for this race.

        PlayerPrefs.SetInt("WTScore", nWorldTourScore);
        // SCORE
        nEventScore = nLastTryEventScore;
        PlayerPrefs.SetInt("WorldTourEvent Score", nEventScore);
        PlayerPrefs.SetInt("Event" + nEventNumber.ToString() + " Score", nEventScore);

        PlayerPrefs.Save();
    }
    public virtual void SetEventScore( int _score )
    {
        // Only the generic score key is written; the per-event key and the tour total are left as
        // they are.
        PlayerPrefs.SetInt("WorldTourEvent Score", _score);
        PlayerPrefs.Save();
        nEventScore = _score;
    }
    public virtual void SetWorldTourScore( int _score )
    {
        // Overwrites the tour total directly, unlike SetEventTime, which adjusts it by the
        // difference.
        PlayerPrefs.SetInt("WTScore", _score);
        PlayerPrefs.Save();
        nWorldTourScore = _score;
    }
    public virtual void SetWorldTourRanking( int _ranking )
    {
        nWorldTourRanking = _ranking;
        PlayerPrefs.SetInt("WTRanking", _ranking);
        PlayerPrefs.Save();
    }

    // Gets the remaining time until the end of the event, in days
    public virtual int GetEventRemainingTime() 
    { 
        int nRemaining;
        if ( PlayerPrefs.GetInt("EventNo") == 7 ) // Secret level!
        {
            nRemaining = -1;
        }
        else
        {
            // Remaining seconds are measured against local time. Integer division by SECS_PER_DAY
            // drops partial days, so under a full day left shows 0 and a date already past is
            // clamped to 0.
            nRemaining = (int)EventEndDate.Subtract(DateTime.Now).TotalSeconds;
            if (nRemaining >=0) { nRemaining = (int)(nRemaining / MainMenuScript.SECS_PER_DAY); }
            else { nRemaining = 0; }
        }
        return nRemaining; 
    }

    public virtual float GetBronzeMedalTime()
    {
        return fTimeForBronzeMedal;    
    }
    public virtual float GetSilverMedalTime()
    {
        return fTimeForSilverMedal;    
    }
    public virtual float GetGoldMedalTime()
    {
        return fTimeForGoldMedal;    
    }
    public virtual float GetSuperMedalTime()
    {
        return fTimeForSuperMedal;    
    }
    public virtual void WonNewMedal(int _medal)
    {
        nNewMedal = _medal;
    }
    public virtual bool AwardGifts()
    {
        // Only a positive medal number counts as a new medal to award.
        return (nNewMedal>0?true:false);
    }
    public virtual int GetNewMedalNo()
    {
        return nNewMedal;    
    }
    public virtual bool GotBronzeMedalGift()
    {
        return HasBronzeMedalGift;    
    }
    public virtual bool GotSilverMedalGift()
    {
        return HasSilverMedalGift;    
    }
    public virtual bool GotGoldMedalGift()
    {
        return HasGoldMedalGift;    
    }
    public virtual bool GotSuperMedalGift()
    {
        return HasSuperMedalGift;    
    }

    public virtual int AwardGift( eGift _gift )
    {
        // Returns a group number for the kind of gift. 0 means 150 or 300 coins, 1 means 500 or
        // 1000 coins, 2 SuperStart, 3 PerfectPlus, 4 Shuss and 5 a skin. A gift value not listed
        // grants nothing and returns 0.
        int gift    =  0;
        switch( _gift )
        {
            case eGift.eCoins150:
            {
                gift = 0;
                CoinsManagerScript.GetInstance().AddCoins(150);
                break;
            }
            case eGift.eCoins300:
            {
                gift = 0;
                CoinsManagerScript.GetInstance().AddCoins(300);
                break;
            }
            case eGift.eCoins500:
            {
                gift = 1;
                CoinsManagerScript.GetInstance().AddCoins(500);
                break;
            }
            case eGift.eCoins1000:
            {
                gift = 1;
                CoinsManagerScript.GetInstance().AddCoins(1000);
                break;
            }
            case eGift.eSuperStart5:
            {
                // Read-modify-write on the stored count; a missing key starts from 0, so a first
                // gift of 5 stores 5.
                int count = PlayerPrefs.GetInt("SuperStart");
                PlayerPrefs.SetInt("SuperStart", count+5 );
                PlayerPrefs.Save();
                gift = 2;
                break;
            }
            case eGift.eSuperStart15:
            {
                int count = PlayerPrefs.GetInt("SuperStart");
                PlayerPrefs.SetInt("SuperStart", count+15 );
                PlayerPrefs.Save();
                gift = 2;
                break;
            }
            case eGift.eSuperPerfect10:
            {
                int count = PlayerPrefs.GetInt("PerfectPlus");
                PlayerPrefs.SetInt("PerfectPlus", count + 10 );
                PlayerPrefs.Save();
                gift = 3;
                break;
            }
            case eGift.eSuperPerfect15:
            {
                int count = PlayerPrefs.GetInt("PerfectPlus");
                PlayerPrefs.SetInt("PerfectPlus", count + 15 );
                PlayerPrefs.Save();
                gift = 3;
                break;
            }
            case eGift.eShuss10:
            {
                int count = PlayerPrefs.GetInt("Shuss");
                PlayerPrefs.SetInt("Shuss", count + 10 );
                PlayerPrefs.Save();
                gift = 4;
                break;
            }
            case eGift.eShuss15:
            {
                int count = PlayerPrefs.GetInt("Shuss");
                PlayerPrefs.SetInt("Shuss", count + 15 );
                PlayerPrefs.Save();
                gift = 4;
                break;
            }
            case eGift.eSkierSkin:
            {
                // The skin number comes from Init's GiftSkinNo. The player indices 0, 1 and 2
                // match the ones Init assigns to GiftSkinPlayer for each skin type.
                PlayerManagerScript.GetInstance().PurchasePlayerSkin( 0, GiftSkinNo );
                gift = 5;
                break;
            }
            case eGift.eSurferSkin:
            {
                PlayerManagerScript.GetInstance().PurchasePlayerSkin( 1, GiftSkinNo );
                gift = 5;
                break;
            }
            case eGift.eSleigherSkin:
            {
                PlayerManagerScript.GetInstance().PurchasePlayerSkin( 2, GiftSkinNo );
                gift = 5;
                break;
            }
        }
        return gift;
    }
    public virtual int AwardBronzeMedalGift()
    {
        // The flag is set and saved before the gift is granted. Nothing here checks
        // HasBronzeMedalGift, so every call grants again; GotBronzeMedalGift exposes the flag for
        // that check.
        HasBronzeMedalGift = true;

        PlayerPrefs.SetInt("BronzeGift", 1);
        PlayerPrefs.Save();

        return AwardGift(eEventBronzeMedalGift);
    }
    public virtual int AwardSilverMedalGift()
    {
        // Same order as the bronze gift: flag saved first, then the gift granted.
        HasSilverMedalGift = true;

        PlayerPrefs.SetInt("SilverGift", 1);
        PlayerPrefs.Save();
        return AwardGift(eEventSilverMedalGift);
    }
    public virtual int AwardGoldMedalGift()
    {
        // Same pattern for gold: the flag is set and saved, then AwardGift runs.
        HasGoldMedalGift = true;

        PlayerPrefs.SetInt("GoldGift", 1);
        PlayerPrefs.Save();

        return AwardGift(eEventGoldMedalGift);    
    }
    public virtual int AwardSuperMedalGift()
    {
        // Same pattern for the super medal gift.
        HasSuperMedalGift = true;

        PlayerPrefs.SetInt("SuperGift", 1);
        PlayerPrefs.Save();

        return AwardGift(eEventSuperMedalGift);    
    }
    public virtual bool IsGiftSkin( System.Object _playerNo, System.Object _skinNo )
    {
        bool bIsSkin;

        // Object.Equals compares the boxed values by type and value. A boxed int equal to
        // GiftSkinPlayer matches, but a long or float with the same number never does. The skin
        // number is checked only when the player matches.
        bIsSkin     = System.Object.Equals(_playerNo, GiftSkinPlayer);
        if( bIsSkin )
        {
            bIsSkin = System.Object.Equals(_skinNo, GiftSkinNo);
        }
        return bIsSkin;
    }

    // Get the time based on the level that is being played, for use in the World Tour Race
    public virtual float WTR_GetEventTime(string _levelName)
    {
        // Keys are the level name plus a suffix, the same keys WTR_SetEventTime writes. A level
        // never played reads 0.
        return PlayerPrefs.GetFloat(_levelName + " Time");    
    }
    public virtual int WTR_GetEventScore(string _levelName)
    {
        return PlayerPrefs.GetInt(_levelName + " Score");
    }
    public virtual void WTR_SetEventParams( int _maxPoints, float _timeMin, float _timeMax, int multiplier )
    {
        WTR_MAX_POINTS_PER_EVENT    = _maxPoints;
        // Times are truncated to whole seconds, so 45.9 becomes 45 before WTR_CalculatePoints
        // compares against it.
        WTR_nEventTimeMin           = (int) _timeMin;
        WTR_nEventTimeMax           = (int) _timeMax;
        WTR_nEventPointsMultiplier  = multiplier;
    }
    public virtual int WTR_CalculatePoints( float _time )
    {
        int pointspercent = 0;

        // points = 100 * (timemax - t) / (tmax - tmin);

        if( _time <= WTR_nEventTimeMax )
        {
            if( _time < WTR_nEventTimeMin ) // If the time is less than the min time - so win 100%
            {
                pointspercent = WTR_MAX_POINTS_PER_EVENT;
            }
            else // Scale between min and max time
            {
                // Subtracting the float time makes the division floating point. With min 30, max
                // 60, max points 100 and multiplier 1, a time of 40.5 gives (19.5 / 30) * 100 =
                // 65.
                pointspercent = (int)( (WTR_nEventTimeMax - _time) / (WTR_nEventTimeMax - WTR_nEventTimeMin) * WTR_MAX_POINTS_PER_EVENT );
            }
        }
        else
        {
            pointspercent = 0;
        }

        // Apply the multiplier
        return( WTR_nEventPointsMultiplier * pointspercent);
    }

    // Sets the end time for a race, updates the stats
    //
    public virtual void WTR_SetEventTime( float _time )
    {
        // The currently loaded level's name is the key prefix, so results are kept separately for
        // each level.
        PlayerPrefs.SetFloat(Application.loadedLevelName + " Time", _time);

        float newpoints = WTR_CalculatePoints(_time);

        // The level's previous stored score is swapped for the new one, keeping the total equal to
        // the sum of the latest score per level. On a first run the missing key subtracts 0.
        nWorldTourScore -= PlayerPrefs.GetInt(Application.loadedLevelName + " Score");
        nWorldTourScore += (int)newpoints;

        PlayerPrefs.SetInt("WTScore", nWorldTourScore);
        // Only the per-level keys and WTScore change; fEventTime and nEventScore are left
        // untouched.
        PlayerPrefs.SetInt(Application.loadedLevelName + " Score", (int)newpoints);

        PlayerPrefs.Save();
    }
}
