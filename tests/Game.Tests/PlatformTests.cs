/*
 * Drives the booted engine through the desktop platform layer and its video player, checking what
 * each request answers. The first test covers achievements, leaderboards, common storage, login
 * and device facts. Several of these report failure through callbacks, some held until the next
 * frame and some run at once, so the order of Frames and enumerator pumping matters. The second
 * test loads two clips and shows that playing one stops the other, while reloading a clip keeps
 * its texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CrossPlatform;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class PlatformTests : EngineTest
    {
        [Fact]
        public void TheDesktopPlatformAnswersTheGamesRequests()
        {
            Boot();
            Assert.Equal(typeof(DRMFreePlatform), Platform.GetPlatformType());
            Assert.True(Platform.IsInitialized);
            // Both achievements are triggers: the scan tracks no value for them and warns of nothing.
            Assert.Empty((IDictionary)Get(UnityEngine.Object.FindObjectOfType<DRMFreePlatform>(), "_achievements"));
            Assert.DoesNotContain(Log, l => l.message.Contains("achievement"));
            // With no tracked values, incrementing a stat finds no dictionary entry and throws.
            Assert.Throws<KeyNotFoundException>(() => Platform.IncrementStatInt(TSPlatformConfig.TumbleSeedAchievements.Odysseed, 1));
            Platform.TriggerAchievement(TSPlatformConfig.TumbleSeedAchievements.Botanist);

            var failures = new List<string>();
            // The first submission returns true and queues its result callback. The second, made
            // while the first is pending, returns false, and its failure callback never fires, as
            // the expected list below shows.
            Assert.True(Platform.SubmitLeaderboardScore(new PlatformLeaderboard(), 10, null, entry => failures.Add("entry"), result => failures.Add("first")));
            Assert.False(Platform.SubmitLeaderboardScore(new PlatformLeaderboard(), 20, null, entry => failures.Add("entry"), result => failures.Add("submit " + result)));
            Assert.True(Platform.GetLeaderboardScores(new PlatformLeaderboard(), new PlatformLeaderboardQuery(), (entries, count) => failures.Add("entries"), result => failures.Add("scores " + result)));
            Assert.Empty(failures);
            // Results are held until the next frame, so the list stays empty until one frame has
            // run. The entry callbacks never fire.
            Frames(1);
            Assert.Equal(new[] { "first", "scores GenericFailure" }, failures);
            Assert.False(Platform.IsSubmitScoreBusy() || Platform.IsGetScoresBusy());

            IEnumerator push = Platform.PushCommonStorage(new byte[] { 1 }, () => failures.Add("pushed"), result => failures.Add("push " + result));
            IEnumerator get = Platform.GetCommonStorage(data => failures.Add("got"), result => failures.Add("get " + result));
            // Pumps both enumerators to completion. Because of the short-circuit, get only
            // advances once push is exhausted, so push's failure is logged first.
            while (push.MoveNext() || get.MoveNext())
            {
            }
            Platform.Login(() => failures.Add("logged in"), () => failures.Add("login failed"));
            Platform.Logout(() => failures.Add("logged out"), () => failures.Add("logout failed"));
            // The first two entries came from the leaderboard calls, so the storage and login
            // outcomes start at index 2.
            Assert.Equal(new[] { "push GenericFailure", "get GenericFailure", "login failed", "logout failed" }, failures.GetRange(2, 4));

            Assert.Equal(new DateTime(1970, 1, 1), Platform.GetServerDateTime());
            Assert.True(Platform.SupportsQuitButton && Platform.SupportsResolutionChange);
            Assert.False(Platform.HasLeaderboards || Platform.SupportsTouch);
            Assert.Equal(Application.systemLanguage, Platform.GetSystemLanguage());
            string hardware = PersistentGameManager.GetHardwareString();
            Assert.StartsWith("Model: ", hardware);
            // The hardware string has eight newline-separated fields, the first starting with
            // Model.
            Assert.Equal(8, hardware.Split('\n').Length);
        }

        [Fact]
        public void DesktopVideosLoadOncePlayIntoAnImageAndStopEachOther()
        {
            Boot();
            PlatformVideoPlayer intro = Platform.CreateVideoPlayer();
            PlatformVideoPlayer credits = Platform.CreateVideoPlayer();
            Assert.IsType<DesktopVideoPlayer>(intro);
            // Load returns false for a path with no clip, and the later loads still succeed on the
            // same player.
            Assert.False(intro.Load("Videos/Missing"));
            Assert.True(intro.Load("Videos/Intro"));
            Assert.True(credits.Load("Videos/Credits"));
            RawImage image = new GameObject("screen", typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();

            // Play takes the image by ref and sets its texture to the clip, which then plays
            // looped.
            intro.Play(ref image);
            var introMovie = (MovieTexture)image.texture;
            Assert.True(introMovie.isPlaying && introMovie.loop);
            // Stopping a player that has not played leaves the other clip running.
            credits.Stop();
            Assert.True(introMovie.isPlaying);

            // Playing the second clip stops the first and puts a different texture on the image.
            credits.Play(ref image);
            Assert.False(introMovie.isPlaying);
            Assert.NotSame(introMovie, image.texture);
            // Reloading the same path hands the image back the identical movie texture, which Stop
            // then halts.
            Assert.True(intro.Load("Videos/Intro"));
            intro.Play(ref image);
            Assert.Same(introMovie, image.texture);
            intro.Stop();
            Assert.False(introMovie.isPlaying);
        }
    }
}
