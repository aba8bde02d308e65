// Stand-in for the game engine (Unity): loading whole scenes, built by the host's registered code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static string s_pendingScene;

        /// <summary>
        /// At the end of the frame, destroys every root not kept by DontDestroyOnLoad and builds
        /// the named scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!s_scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            s_pendingScene = sceneName;
        }

        internal static void Register(string sceneName, Action build)
        {
            s_scenes[sceneName] = build;
        }

        internal static bool LoadPendingScene()
        {
            if (s_pendingScene == null)
            {
                return false;
            }
            string sceneName = s_pendingScene;
            s_pendingScene = null;
            foreach (GameObject root in Engine.s_roots.ToArray())
            {
                if (!root.m_dontDestroyOnLoad)
                {
                    Engine.DestroyNow(root);
                }
            }
            Engine.Build(s_scenes[sceneName]);
            return true;
        }

        internal static void Reset()
        {
            s_scenes.Clear();
            s_pendingScene = null;
        }
    }
}
