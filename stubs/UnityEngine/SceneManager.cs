// Stands in for the Unity engine's scene loading. No scene is written here: a loaded scene starts
// empty, and the host builds what it holds.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Ends the objects of the running scene, sending OnDisable to their scripts, and makes the
        // named one active.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject o in GameObject.scene)
            {
                o.Send("OnDisable", null);
                o.destroyed = true;
            }
            GameObject.scene.Clear();
            Physics2D.touching.Clear();
            Time.levelTime = 0;
            active = new Scene { name = sceneName };
            if (sceneLoaded != null)
            {
                sceneLoaded(active, LoadSceneMode.Single);
            }
        }
    }
}
