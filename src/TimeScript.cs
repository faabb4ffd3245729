/*
 * Measures how long the game was away by comparing the current time with a month, day, hour and
 * minute stamp kept in prefs. Get_Minutes_Passed reads the old stamp before it writes the new one,
 * so a second call soon after returns about 0.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeScript : MonoBehaviour
{
	private int MAX_HOUR_DIFF = 24;

	public virtual void Awake()
	{
		State.time_script = this;
	}

	public virtual void Start()
	{
	}

	public virtual int Get_Minutes_Passed()
	{
		DateTime now = DateTime.Now;
		int result = Determine_Minutes_Passed(now);
		PlayerPrefs.SetInt("logoff_month", now.Month);
		PlayerPrefs.SetInt("logoff_day", now.Day);
		PlayerPrefs.SetInt("logoff_hour", now.Hour);
		PlayerPrefs.SetInt("logoff_minute", now.Minute);
		return result;
	}

	public virtual int Determine_Minutes_Passed(DateTime time_now)
	{
		int result;
		if (!PlayerPrefs.HasKey("logoff_month"))
		{
			result = 0;
		}
		else
		{
			int logoff_month = sTools.Get_Pref("logoff_month", 0);
			if (time_now.Month == 1 && logoff_month == 12)
			{
				result = MAX_HOUR_DIFF * 60;
			}
			else
			{
				int month_diff = time_now.Month - logoff_month;
				int day_diff = time_now.Day - sTools.Get_Pref("logoff_day", 0);
				if (month_diff != 0)
				{
					result = MAX_HOUR_DIFF * 60;
				}
				else if (day_diff >= 2)
				{
					result = MAX_HOUR_DIFF * 60;
				}
				else
				{
					// Example: a stamp of day 5 at 23:50 and a current time of day 6 at 00:10 give
					// day_diff 1 and hour_diff 0 - 23 + 24 = 1, so the result is 60 - 40 = 20
					// minutes. A month change or a gap of two or more days returns the 24-hour cap
					// of 1440 instead.
					int hour_diff = time_now.Hour - sTools.Get_Pref("logoff_hour", 0);
					if (day_diff == 1)
					{
						hour_diff += 24;
					}
					if (hour_diff > MAX_HOUR_DIFF)
					{
						result = MAX_HOUR_DIFF * 60;
					}
					else
					{
						int minute_diff = time_now.Minute - sTools.Get_Pref("logoff_minute", 0);
						result = minute_diff + hour_diff * 60;
					}
				}
			}
		}
		return result;
	}
}
