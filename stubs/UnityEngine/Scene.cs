// Stand-in for Unity's scene loading: LoadSceneAsync builds the scene the host registered under that name
// (Player.RegisterScene) and completes on a later frame.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive,
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            System.Action build;
            if (!Player.s_Scenes.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            Player.Later(() =>
            {
                build();
                op.progress = 1f;
                op.isDone = true;
            });
            return op;
        }
    }
}
