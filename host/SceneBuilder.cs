// Builds the game scene in code, as the engine would load it from the scene file: the roots and the
// objects the scene holds. Tests build the same scene.
using UnityEngine;

namespace Host
{
    public static class SceneBuilder
    {
        public static void Build()
        {
            Engine.Clear();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("UI").tag = "UI";
            new GameObject("Ingame").tag = "Ingame";
        }
    }
}
