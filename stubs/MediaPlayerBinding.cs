// Stand-in for the iOS music-library plugin (MediaPlayerBinding): a real play queue of song titles. The
// media picker is the device's; here it prints that it opened and the player's `pick` command answers it.
using System.Collections.Generic;
using UnityEngine;

public enum MusicRepeatMode { None, RepeatAll }
public enum MusicShuffleMode { Off }

public class MediaPlayerTrack
{
	public string title;
}

public static class MediaPlayerBinding
{
	static readonly List<string> queue = new List<string>();
	static int current;
	static bool playing;
	static MusicRepeatMode repeat;
	public static bool pickerOpen;
	public static float volume = 1;

	public static void showMediaPicker()
	{
		pickerOpen = true;
		Engine.Print("media picker open");
	}

	// The picker's answer: the picked titles become the queue.
	public static void pick(IEnumerable<string> titles)
	{
		pickerOpen = false;
		queue.Clear();
		queue.AddRange(titles);
		current = 0;
	}

	public static void play() { playing = queue.Count > 0; }
	public static void pause() { playing = false; }
	public static bool isPlaying() { return playing; }
	public static void setVolume(float value) { volume = value; }
	public static void setRepeatAndShuffle(MusicRepeatMode repeatMode, MusicShuffleMode shuffleMode) { repeat = repeatMode; }

	public static void skipToNextItem()
	{
		if (current + 1 < queue.Count) current++;
		else if (repeat == MusicRepeatMode.RepeatAll) current = 0;
		else playing = false;
	}

	public static void skipToPreviousItem()
	{
		if (current > 0) current--;
		else if (repeat == MusicRepeatMode.RepeatAll) current = queue.Count - 1;
	}

	public static MediaPlayerTrack getCurrentTrack()
	{
		return queue.Count == 0 ? null : new MediaPlayerTrack { title = queue[current] };
	}

	public static void Reset()
	{
		queue.Clear();
		current = 0;
		playing = pickerOpen = false;
		repeat = MusicRepeatMode.None;
		volume = 1;
	}
}
