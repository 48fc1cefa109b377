// Stand-in for Unity's scene manager; the start sets its build list.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
    public string name;
}

public static class SceneManager
{
    public static List<(string name, Action build)> scenes = new();
    internal static int active, pending = -1;

    public static Scene GetActiveScene() => new Scene { buildIndex = active, name = scenes[active].name };
    public static int sceneCountInBuildSettings => scenes.Count;
    /// <summary>
    /// Indexes past the list go unchecked here and fail at load, unlike Unity.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
}
