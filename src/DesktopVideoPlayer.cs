using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using CrossPlatform;


public class DesktopVideoPlayer : PlatformVideoPlayer {
    /// <summary>
    /// Static, so every DesktopVideoPlayer shares one current texture, and starting a different
    /// video stops the one already playing.
    /// </summary>
    private static MovieTexture _video;
    private static DesktopVideoPlayer _playingVideo;
    private string _loadPath = string.Empty;
    private static Dictionary<string, MovieTexture> _cachedVideos = new Dictionary<string, MovieTexture>();

    public override bool Load(string path) {
        // Try to pull from the video cache. If the video is not already in the cache, add it then pull from the cache.
        // This ensures we don't have to deal with null video textures, and also only create identical textures for any
        // video path once (effectively making it a singleton for a given video).
        MovieTexture video = null;
        if (_cachedVideos.ContainsKey(path)) {
            video = _cachedVideos[path];
        } else {
            MovieTexture loaded_video_asset = Resources.Load<MovieTexture>(path);
            if (loaded_video_asset != null) {
                // Instantiating gives a copy, so setting loop changes only the cached copy and
                // leaves the loaded asset untouched.
                video = UnityEngine.Object.Instantiate<MovieTexture>(loaded_video_asset);
                video.loop = true;
                _cachedVideos.Add(path, video);
            }
        }

        // Recorded even when loading failed. A failed path is not cached, so the next Load retries
        // Resources.Load.
        _loadPath = path;

        return (video != null);
    }

    public override void Play(ref RawImage image) {
        if (_cachedVideos.ContainsKey(_loadPath)) {
            MovieTexture selected_movie = _cachedVideos[_loadPath];
            if (selected_movie != _video) {
                // We have selected a new video, so if there was an old video currently playing, stop it.
                if (_video != null && _video.isPlaying) {
                    _video.Stop();
                }

                _video = selected_movie;
            }
        }

        // The last player to call Play owns playback. Stop on any other instance has no effect.
        _playingVideo = this;

        image.texture = _video;
        _video.Play();
    }

    public override void Stop() {
        if (this == _playingVideo) {
            if (_video != null && _video.isPlaying) {
                _video.Stop();
            }
        }
    }
}
