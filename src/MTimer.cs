/*
 * Energy system with up to MAX_LIVES lives, each refilled over TIME_TO_GET_LIVE seconds, tracked
 * by one countdown to a full refill (currentTimeToWait). LiveTimer ticks once a second through
 * InvokeRepeating and recomputes lives from the remaining time. It notifies onTimerUpdated with an
 * mm:ss string and onLiveAdded with the life count. The countdown and a timestamp are saved on
 * pause and quit, then reloaded on resume or Initialize, minus the time spent away. Local
 * notifications are scheduled when saving and cancelled when loading.
 */
using System;
using PribeNex;
using UnityEngine;

public class MTimer : MSingleton<MTimer>
{
	public Action<string> onTimerUpdated;
	public Action<int> onLiveAdded;

	public const int MAX_LIVES = 5;
	/// <summary>
	/// 1200 seconds per life, so a full refill from zero takes 6000 seconds.
	/// </summary>
	public const int TIME_TO_GET_LIVE = 20 * 60;

    public int currentLives = MAX_LIVES;

    /// <summary>
    /// Seconds left until all lives are back; 0 means lives are full.
    /// </summary>
    public int currentTimeToWait;

    /// <summary>
    /// Set in Initialize to 6000, the same as maxTimeToWait, and used as the divisor when deriving
    /// lives.
    /// </summary>
    private int _timeToGetAllLives;

	private bool _isPaused;
    private int maxTimeToWait = TIME_TO_GET_LIVE * MAX_LIVES;


    public void Initialize()
	{
		NotificationManager.CancelAllLocalNotiffications();
		_timeToGetAllLives = TIME_TO_GET_LIVE * MAX_LIVES;
		LoadSnapshoot();
	}

    private void LoadSnapshoot()
    {
	    // Cancelling any running ticker first means a reload never leaves two tickers running.
	    CancelInvoke("LiveTimer");
        if (EncryptedPlayerPrefs.HasKey("t") && EncryptedPlayerPrefs.HasKey("sysString"))
        {
           
            String savedTime = EncryptedPlayerPrefs.GetString("sysString");
            int savedTimeToWait = EncryptedPlayerPrefs.GetInt("t", -1);

            // A saved ERROR marker or a missing count starts the player with zero lives and the
            // full 6000 seconds to wait.
            if (savedTime == "ERROR" || savedTimeToWait == -1)
            {
	            currentLives = 0;
                currentTimeToWait = maxTimeToWait;
                InvokeRepeating("LiveTimer", 1f, 1f);
                return;
            }

            DateTime currentTime = DateTime.Now;
            // The timestamp is the DateTime.ToBinary text written by SaveSnapshoot.
            DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(savedTime));
            TimeSpan difference = currentTime.Subtract(oldDate);
           

            if (savedTimeToWait == 0)
            {
	            currentTimeToWait = 0;
	            currentLives = MAX_LIVES;
	            OnTimerUpdated(0, currentLives);
	            OnNewLiveArrived(currentLives, MAX_LIVES);
            }
            else
            {
	            // Being away longer than a full refill means all lives are back, whatever count
	            // was saved.
	            if (difference.TotalSeconds > maxTimeToWait){
		            currentTimeToWait = 0;
	            }
	            else
	            {
		            // Example: a saved 3000 s and 1000 s away leaves 2000 s.
		            currentTimeToWait = savedTimeToWait - (int) difference.TotalSeconds;
	            }


	            if (currentTimeToWait > 0)
	            {
					// Example: 2000 s left of 6000 gives (4000 * 5) / 6000 = 3 lives. Integer
					// division already rounds down, so FloorToInt receives a whole number.
					currentLives = Mathf.FloorToInt((((_timeToGetAllLives - currentTimeToWait) * MAX_LIVES / _timeToGetAllLives)));
					OnNewLiveArrived(currentLives, MAX_LIVES);
		            InvokeRepeating("LiveTimer", 1f, 1f);
	            }
	            else
	            {
		            currentTimeToWait = 0;
		            currentLives = MAX_LIVES;
					OnTimerUpdated(0, currentLives);
					OnNewLiveArrived(currentLives, MAX_LIVES);
		            
	            }
            }
            
        }
        else
        {
            currentTimeToWait = 0;
            currentLives = MAX_LIVES;
	        OnTimerUpdated(0, currentLives);
	        OnNewLiveArrived(currentLives, MAX_LIVES);
        }
    }

	private void SaveSnapshoot(bool setNotification)
	{
       
		// Only waits longer than 10 seconds get a notification, set for when the refill completes.
		if (setNotification && currentTimeToWait > 10)
		{
			NotificationManager.SetLocalNotiffication(TimeSpan.FromSeconds(currentTimeToWait),Language.Get("_NOTIFICATION_TITLE"),Language.Get("_NOTIFICATION_BODY"));
        }
        // Saving the current time next to the countdown lets LoadSnapshoot subtract the time that
        // passed.
        EncryptedPlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
		EncryptedPlayerPrefs.SetInt("t", currentTimeToWait);
        PlayerPrefs.Save();
    }

	public bool UseLive()
	{
		// With no lives, a tooltip is shown and nothing else changes.
		if (currentLives == 0)
		{
			MSingleton<PopupManager>.Instance.CreateTooltip(Language.Get("_NO_ENERGY_TOOLTIP"));
			return false;
		}
		currentLives--;
		// Each spent life adds one period to the countdown. Example: 5 lives and 0 s become 4
		// lives and 1200 s. Restarting the ticker gives one second until the first tick.
		currentTimeToWait += TIME_TO_GET_LIVE;
		CancelInvoke("LiveTimer");
		InvokeRepeating("LiveTimer", 1f, 1f);

		return true;
	}

	public void AddLive()
	{
		CancelInvoke("LiveTimer");
		// Only acts below MAX_LIVES; otherwise the call just cancels the ticker.
		if (currentLives < MAX_LIVES){
			
			MSingleton<PopupManager>.Instance.CreateTooltip("+1 Energy");
			currentLives++;
			// Removes one period, clamped to 0..6000. Example: 1500 s becomes 300 s.
			currentTimeToWait = Mathf.Clamp(currentTimeToWait - TIME_TO_GET_LIVE, 0, _timeToGetAllLives);
			OnNewLiveArrived(currentLives, MAX_LIVES);
			if (currentLives == MAX_LIVES)
			{
				OnTimerUpdated(0, MAX_LIVES);
				
			} else if (currentTimeToWait > 0)
			{
				InvokeRepeating("LiveTimer", 1f, 1f);
			}
			// Saved without scheduling a notification.
			SaveSnapshoot(false);
		}
	}

	private void LiveTimer()
	{
		var livesBefore = currentLives;
		currentTimeToWait--;

		// Reaching exactly 0 restores all lives and stops the ticking.
		if (currentTimeToWait == 0)
		{
			currentLives = MAX_LIVES;
			CancelInvoke("LiveTimer");
            
		}
		else
		{
			// Lives are recomputed from the remaining time, and livesBefore makes onLiveAdded fire
			// only when the count changes.
			currentLives = Mathf.FloorToInt((((_timeToGetAllLives - currentTimeToWait) * MAX_LIVES / _timeToGetAllLives)));
        }

		OnTimerUpdated(currentTimeToWait, currentLives);

		if (livesBefore != currentLives)
		{
			OnNewLiveArrived(currentLives, MAX_LIVES);
		}
	}

	private void OnTimerUpdated(int timeLeft, int lives)
	{
		// Stays empty when timeLeft is 0, so listeners receive an empty string at full lives.
		String timerText = String.Empty;
		if (timeLeft > 0)
		{

			int timeLeftToGetLive = 0;
			// The text shows the time to the next life, not to a full refill: the remainder within
			// the current period.
			if (timeLeft <= TIME_TO_GET_LIVE){
				timeLeftToGetLive = timeLeft;
			}
			else
			{
				// Example: 3000 s holds 2 whole periods and leaves 600 s, shown as 10:00. An exact
				// multiple such as 2400 s gives 00:00.
				int wholePeriods = Mathf.FloorToInt(timeLeft / TIME_TO_GET_LIVE);
				timeLeftToGetLive = timeLeft - (wholePeriods * TIME_TO_GET_LIVE);
			}


			TimeSpan timeLeftSpan = TimeSpan.FromSeconds(timeLeftToGetLive);
			// Minutes and seconds with two digits each; at 1200 s or less the hours part is always
			// zero.
			timerText = String.Format("{0:00}:{1:00}", timeLeftSpan.Minutes, timeLeftSpan.Seconds);
		}
		if (onTimerUpdated != null)
		{
			onTimerUpdated(timerText);
		}
	}

	private void OnNewLiveArrived(int currentLives, int maxLives)
	{
		if (onLiveAdded != null)
		{
			onLiveAdded(currentLives);
		}
	}

	void OnApplicationQuit()
	{
		SaveSnapshoot(true);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Resuming after a pause reloads the snapshot, and pausing saves it with a notification.
		// _isPaused makes a resume without an earlier pause do nothing.
		if (_isPaused && !pauseStatus)
		{
			_isPaused = false;
			NotificationManager.CancelAllLocalNotiffications();
			LoadSnapshoot();
		}
		else if (pauseStatus)
		{
			_isPaused = true;
			SaveSnapshoot(true);
		}


	}
}
