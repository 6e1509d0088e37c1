/*
 * Thin static wrappers over Unity's SceneManager. Every property queries the active scene at the
 * moment it is read.
 */
using System;
using UnityEngine.SceneManagement;

/**
 * Convenient scene management class.
 */
public static class SceneManagement
{
    public static int Index { get { return Active.buildIndex; } }
    /// <summary>
    /// Reads the sixth character of the name as the level number, so "Level3" gives 3. Only one
    /// digit is read, and scenes that are not levels give -1.
    /// </summary>
    public static int LevelIndex { get { return IsLevel ? int.Parse(Name[5].ToString()) : -1; } }
    public static int SceneCountInBuildSettings { get { return SceneManager.sceneCountInBuildSettings; } }
    /// <summary>
    /// GetSceneByName searches only loaded scenes, so this reflects Menu's build index only while
    /// Menu is loaded.
    /// </summary>
    public static int MenuIndex { get { return SceneManager.GetSceneByName("Menu").buildIndex; } }
    public static int Count { get { return SceneManager.sceneCountInBuildSettings; } }

    /// <summary>
    /// The check is true when the name has at least six characters and the sixth is a digit, as in
    /// "Level3". A name like "Menu" gives false.
    /// </summary>
    public static bool IsLevel { get { return Name.Length < 6 ? false : char.IsNumber(Name[5]); } }
    public static bool IsTutorial { get { return "Tutorial" == Name; } }

    public static string Name { get { return Active.name; } }

    public static UnityEngine.SceneManagement.Scene Active { get { return SceneManager.GetActiveScene(); } }

    public static void Load(int sceneBuildIndex)
    {
        SceneManager.LoadScene(sceneBuildIndex);
    }
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void Load(int sceneBuildIndex, LoadSceneMode mode)
    {
        SceneManager.LoadScene(sceneBuildIndex, mode);
    }
    public static void Load(string sceneName, LoadSceneMode mode)
    {
        SceneManager.LoadScene(sceneName, mode);
    }

    public static UnityEngine.AsyncOperation LoadAsync(int sceneBuildIndex)
    {
        return SceneManager.LoadSceneAsync(sceneBuildIndex);
    }
    public static UnityEngine.AsyncOperation LoadAsync(string sceneName)
    {
        return SceneManager.LoadSceneAsync(sceneName);
    }

    public static UnityEngine.AsyncOperation LoadAsync(int sceneBuildIndex, LoadSceneMode mode)
    {
        return SceneManager.LoadSceneAsync(sceneBuildIndex, mode);
    }
    public static UnityEngine.AsyncOperation LoadAsync(string sceneName, LoadSceneMode mode)
    {
        return SceneManager.LoadSceneAsync(sceneName, mode);
    }
}
