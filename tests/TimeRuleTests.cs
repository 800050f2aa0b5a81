/*
 * Checks that times pack into one count at 6000 per minute and 100 per second and unpack to the
 * same text, and that a first timer race stores and shows the default best time.
 */
using UnityEngine;
using Xunit;

public class TimeRuleTests
{
	[Fact]
	public void FirstRunBestTimeIsPackedAndShown()
	{
		Play.ToMenu("_kTimerOption", "2");
		Play.Do("tap 80 100\ntap 200 150\ntap 450 40\nwait 1");
		Assert.Equal(21000, PlayerPrefs.GetInt("_kBestMilliSeconds"));
		Assert.Equal("03:30:00", PlayerPrefs.GetString("_kBestTimeString"));
		Assert.Equal("Best: 03:30:00", Play.Text("BestTimeText"));
	}

	[Theory]
	[InlineData(3, 30, 0, 21000, "03:30:00")]
	[InlineData(0, 9, 60, 960, "00:09:60")]
	[InlineData(12, 5, 7, 72507, "12:05:07")]
	public void TimesPackToHundredthsAndBack(int min, int sec, int ms, int total, string text)
	{
		Assert.Equal(total, mathUtil.min_sec_ms_TO_total_ms(min, sec, ms));
		Assert.Equal(text, mathUtil.total_ms_TO_min_sec_ms(total));
	}
}
