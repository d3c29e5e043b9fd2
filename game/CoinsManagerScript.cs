/*
 * Keeps one shared coin balance saved under the "Coins" PlayerPrefs key, along with per-level
 * collected and rewarded counts and a looping animation frame. GetInstance creates the instance on
 * first use, and its constructor loads the saved balance through Reset. AddCoins, Pay, ZeroReset
 * and EndedLevel save the balance immediately. Collect changes it only in memory, so pickups are
 * stored only when a later saving call runs.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinsManagerScript
{
    [NonSerialized]
    static CoinsManagerScript Instance;

    int nRewarded;
    int nCoins;
    int Collected;

    ParticleSystem Coins1PS;
    ParticleSystem Coins5PS;
    ParticleSystem Coins10PS;

    int nCurrentCoinFrame;
    float TimeElapsedScinceLastFrameChange;

    CoinsManagerScript() { Reset(); }

    public static CoinsManagerScript GetInstance()
    {
        if (Instance == null) Instance = new CoinsManagerScript();
        return Instance;
    }

    public virtual void Reset()
    {
        nRewarded = 0; Collected = 0; nCoins = PlayerPrefs.GetInt("Coins");
    }

    public virtual void SetCoinsParticleSystem(ParticleSystem _coins1PS, ParticleSystem _coins5PS, ParticleSystem _coins10PS)
    {
        Coins1PS = _coins1PS; Coins5PS = _coins5PS; Coins10PS = _coins10PS;
    }

    public virtual void ZeroReset()
    {
        nCoins = 0; PlayerPrefs.SetInt("Coins", 0); PlayerPrefs.Save();
    }

    public virtual int GetNbCoins() { return nCoins; }
    public virtual int GetRewardedCoins() { return nRewarded; }

    public virtual void AddCoins(int _nCoins) { nCoins += _nCoins; PlayerPrefs.SetInt("Coins", nCoins); PlayerPrefs.Save(); }
    public virtual void Pay(int _nCoins) { nCoins -= _nCoins; PlayerPrefs.SetInt("Coins", nCoins); PlayerPrefs.Save(); }

    public virtual void Collect(int _nCoins)
    {
        nCoins += _nCoins;
        Collected += _nCoins;

        // Only amounts of 1, 5 or 10 play an effect, and SetCoinsParticleSystem must run before
        // such a call.
        if (_nCoins == 1) Coins1PS.Play();
        else if (_nCoins == 5) Coins5PS.Play();
        else if (_nCoins == 10) Coins10PS.Play();
    }

    public virtual int GetCollected() { return Collected; }

    public virtual void EndedLevel(int _rewardedCoins)
    {
        nRewarded = _rewardedCoins;
        nCoins += nRewarded;

        PlayerPrefs.SetInt("Coins", nCoins);
        PlayerPrefs.Save();
    }

    public virtual int GetCurrentCoinFrame() { return nCurrentCoinFrame; }
    public virtual void UpdateCurrentCoinFrame(float _dt)
    {
        TimeElapsedScinceLastFrameChange += _dt;

        // The frame advances at most once per 0.1 s; leftover time is discarded rather than
        // carried over.
        if (TimeElapsedScinceLastFrameChange < 0.1f) return;

        TimeElapsedScinceLastFrameChange = 0;
        nCurrentCoinFrame++;

        // Frames cycle from 0 through 8.
        if (nCurrentCoinFrame == 9) nCurrentCoinFrame = 0;
    }
}
