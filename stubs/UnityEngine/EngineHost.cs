// Stand-in for the game engine (Unity): the small host entry that the headless player and the tests
// call to do the engine's part: build scenes and prefabs, run frames, send touches, reset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameStep = 1f / 60f;

        public static IReadOnlyList<GameObject> Roots => Engine.s_roots;

        /// <summary>
        /// A prefab keeps the code that built it; Instantiate runs that code again for each copy.
        /// A prefab never wakes, updates or belongs to a scene. A RectTransform among the root's
        /// types makes its transform one, as with new GameObject.
        /// </summary>
        public static GameObject Prefab(string name, Action<GameObject> build, params Type[] rootTypes)
        {
            return Engine.MakePrefab(name, build, rootTypes);
        }

        /// <summary>
        /// Builds the first scene: the objects wake once p_build has set them all up.
        /// </summary>
        public static void Build(Action build)
        {
            Engine.Build(build);
        }

        public static void RegisterScene(string name, Action build)
        {
            SceneManagement.SceneManager.Register(name, build);
        }

        public static void Frame(float step = FrameStep)
        {
            Engine.Frame(step);
        }

        /// <summary>
        /// Runs that many seconds of frames at 60 frames a second.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame(FrameStep);
            }
        }

        /// <summary>
        /// Queues a touch for the next frame.
        /// </summary>
        public static void Touch(Vector2 position, TouchPhase phase, bool overUI = false, int fingerId = 0)
        {
            Input.Queue(new Touch { position = position, phase = phase, fingerId = fingerId, m_overUI = overUI });
        }

        /// <summary>
        /// Destroys everything and forgets all state, so the next start is a fresh one that reads
        /// GAME_DATA, PLAYFAB_DATA and the screen's size (SCREEN_SIZE, such as 1440x1920) again.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManagement.SceneManager.Reset();
            Physics2D.Reset();
            Input.Reset();
            Time.Reset();
            PlayerPrefs.Reload();
            I2.Loc.LocalizationManager.Reset();
            PlayFab.PlayFabClientAPI.ResetSession();
            string setting = Environment.GetEnvironmentVariable("SCREEN_SIZE");
            string[] size = (string.IsNullOrEmpty(setting) ? "1080x1920" : setting).Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
    }
}
