using UnityEngine.UI;

namespace CrossPlatform
{
    /// <summary>
    /// Plays a video of the platform's kind into a raw image.
    /// </summary>
    public abstract class PlatformVideoPlayer
    {
        /// <summary>
        /// Loads the video at the resource path; false when there is none.
        /// </summary>
        public abstract bool Load(string path);

        public abstract void Play(ref RawImage image);

        public abstract void Stop();
    }
}
