// Stand-in for an ad network's rewarded-video service, not the real service: no video is fetched; a shown video is watched to the end.
using System;
using Headless;

namespace VideoAds
{
	public enum VideoResult { Finished, Skipped, Failed }

	public static class RewardedVideo
	{
		static bool ready;

		static RewardedVideo()
		{
			Engine.Resetting += () => ready = false;
		}

		/// <summary>Starts the service; from then on a video is ready.</summary>
		public static void Init() => ready = true;

		public static bool IsReady() => ready;

		/// <summary>Prints `video`; the result comes on the next frame (Failed when the service was not started).</summary>
		public static void Show(Action<VideoResult> ended)
		{
			if (ready)
				Engine.Print("video");
			VideoResult result = ready ? VideoResult.Finished : VideoResult.Failed;
			Engine.NextFrame(() => ended(result));
		}
	}
}
