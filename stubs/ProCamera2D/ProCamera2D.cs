// Stand-in for ProCamera2D: the camera controller, shake and cinematics, which move the camera's transform.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public static ProCamera2D Instance { get; private set; }

        public bool FollowHorizontal = true;
        public bool FollowVertical = true;

        void Awake() => Instance = this;

        /// <summary>Moves the camera to the point at once, keeping its depth.</summary>
        public void MoveCameraInstantlyToPosition(Vector2 cameraPos) =>
            transform.position = new Vector3(cameraPos.x, cameraPos.y, transform.position.z);
    }

    public abstract class BasePC2D : MonoBehaviour
    {
    }

    public class ProCamera2DShake : BasePC2D
    {
        private const float PresetDuration = 0.5f;
        private float _shakeLeft;

        public static ProCamera2DShake Instance { get; private set; }

        public bool IsShaking => _shakeLeft > 0f;
        public string LastPreset { get; private set; }

        void Awake() => Instance = this;

        /// <summary>Starts a shake under the preset's name; it stops by itself after its time.</summary>
        public void ShakeUsingPreset(string presetName)
        {
            // Unlike ProCamera2D, which looks the preset up and shakes the camera for that
            // preset's own duration, this stub only records the name and counts down a fixed half
            // second, and it never moves the camera's transform.
            LastPreset = presetName;
            _shakeLeft = PresetDuration;
        }

        void Update() => _shakeLeft -= Time.deltaTime;
    }

    public class CinematicTarget
    {
        public Transform TargetTransform;
        public float EaseInDuration = 1f;
        public float HoldDuration = 1f;
    }

    public class ProCamera2DCinematics : BasePC2D
    {
        public List<CinematicTarget> CinematicTargets = new List<CinematicTarget>();
        private Coroutine _playing;

        public bool IsPlaying => _playing != null;

        /// <summary>Moves the camera to each target in turn over its ease-in time, holds it there, then ends.</summary>
        public void Play()
        {
            Stop();
            _playing = StartCoroutine(PlayRoutine());
        }

        public void Stop()
        {
            StopCoroutine(_playing);
            _playing = null;
        }

        private System.Collections.IEnumerator PlayRoutine()
        {
            foreach (CinematicTarget target in CinematicTargets.ToArray())
            {
                Vector3 from = transform.position;
                for (float t = 0f; t < target.EaseInDuration; t += Time.deltaTime)
                {
                    Move(from, target, t / target.EaseInDuration);
                    yield return null;
                }
                Move(from, target, 1f);
                yield return new WaitForSeconds(target.HoldDuration);
            }
            _playing = null;
        }

        private void Move(Vector3 from, CinematicTarget target, float t)
        {
            if (target.TargetTransform == null)
                return;
            Vector3 to = target.TargetTransform.position;
            transform.position = Vector3.Lerp(from, new Vector3(to.x, to.y, from.z), t);
        }
    }
}
