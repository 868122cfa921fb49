/*
 * Tracks an energy pool that refills by one point every 30 seconds up to 100, and each level costs
 * 10. On launch and on resume it reads the time saved under "sysString" and credits energy for the
 * time away. It adds that to the stored value and saves the new time. Update then adds energy each
 * frame from real time, and pause or quit writes both time and energy back.
 */
using System;
using UnityEngine;

public class EnergyHandler : MonoBehaviour
{
	public static float REMAINING_TIME_IN_SECONDS = 0;

	public const float MAX_ENERGY = 100f;

	public const float ENERGY_PER_LEVEL = 10f;

	public const float TIME_PER_ONE_ENERGY = 30f;

	/// <summary>
	/// 3000 seconds fills all 100 energy, the same 30 seconds per point as TIME_PER_ONE_ENERGY.
	/// </summary>
	private float MAX_SEC_TO_REFILL_ENERGY = 3000f;

	private DateTime currentDate;
	private DateTime oldDate;
	private float prevSecElapsed;
	private float dtEstimated;
	private float previousRealTime;
	private float currentEnergy;

	public static EnergyHandler Instance {
		get; private set;
	}

	void Awake ()
	{
		Instance = this;
		// Runs the resume path at startup, so away time since the last save is credited on launch.
		// The resume path saves the time, so a resume event after this credits none of it again.
		OnApplicationPause (false);
	}

	public static EnergyHandler GetInstance ()
	{
		if (Instance == null) {
			Instance = new GameObject ("EnergyHandler").AddComponent<EnergyHandler> ();
		}
		return Instance;
	}

	void OnApplicationQuit ()
	{
		saveTime ();
		saveEnergy ();
	}

	void OnApplicationPause (bool flag)
	{
		if (flag) {
			saveTime ();
			saveEnergy ();
		} else {		
			readStartingTime ();
			setStartingEnergy ();
			saveTime ();
		}
	}

	void Update ()
	{
		dtEstimated = Time.realtimeSinceStartup - previousRealTime;
		previousRealTime = Time.realtimeSinceStartup;		
		// Uses real time, so time scale does not change the fill rate; a 0.5 s frame adds 0.5 /
		// 3000 * 100, about 0.0167 energy.
		currentEnergy = currentEnergy + (dtEstimated / MAX_SEC_TO_REFILL_ENERGY) * MAX_ENERGY;
		currentEnergy = currentEnergy >= MAX_ENERGY ? MAX_ENERGY : currentEnergy;
		// At 40 energy this gives (100 - 40) * 30 = 1800 seconds.
		REMAINING_TIME_IN_SECONDS = (MAX_ENERGY - currentEnergy) * TIME_PER_ONE_ENERGY;
	}
		
	void setStartingEnergy ()
	{
		float prevEarnedEnergy = 0f;

		if (prevSecElapsed >= MAX_SEC_TO_REFILL_ENERGY) {
			prevEarnedEnergy = MAX_ENERGY;
		} else {
			// Example: 1500 seconds away credits 50 energy, which is added to the stored value and
			// capped at 100.
			prevEarnedEnergy = (prevSecElapsed / MAX_SEC_TO_REFILL_ENERGY) * MAX_ENERGY;
		}

		float totalEnergy = PreferenceManager.getEnergy () + prevEarnedEnergy;

		totalEnergy = totalEnergy >= MAX_ENERGY ? MAX_ENERGY : totalEnergy;

		PreferenceManager.setEnergy (totalEnergy);
		currentEnergy = totalEnergy;
	}

	public void fillFullEnergy(){
		currentEnergy = MAX_ENERGY;
		PreferenceManager.setEnergy (currentEnergy);
	}

	public void saveEnergy ()
	{
		PreferenceManager.setEnergy (currentEnergy);
	}

	public void consumeEnergyForLevel ()
	{
		currentEnergy = currentEnergy - ENERGY_PER_LEVEL;
		PreferenceManager.setEnergy (currentEnergy);
	}

	public bool isEnergyAvailable ()
	{
		return currentEnergy >= ENERGY_PER_LEVEL;
	}


	public float getEnergyInPercent ()
	{
		return currentEnergy / MAX_ENERGY;
	}

	void readStartingTime ()
	{
	
		currentDate = System.DateTime.Now;

		// With no saved entry the default is the current time, so the elapsed time comes out near
		// zero.
		long temp = Convert.ToInt64 (PlayerPrefs.GetString ("sysString", System.DateTime.Now.ToBinary ().ToString ()));

		DateTime oldTime = DateTime.FromBinary (temp);

		TimeSpan timeSpan = currentDate.Subtract (oldTime);
		prevSecElapsed = (float)timeSpan.TotalSeconds;
	}

	private void saveTime ()
	{
	
		PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
	}

}
