using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes through the program's own builders and drives them as the host does.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Game.Setup();
        Input.axes.Clear();
        Application.quitRequested = false;
        PlayerPrefs.DeleteAll();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static int Count(string name) => Host.objects.Count(g => g.name == name);

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    protected static void Press(string key)
    {
        Input.pressed.Add(key);
        Host.Frame();
    }

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        Input.touch = new Touch { phase = phase, position = new Vector2(x, y) };
        Host.Frame();
    }

    // Space is read in Update and the knife thrown at the next physics step; its Start gives it speed.
    protected static GameObject Throw()
    {
        Press("space");
        Host.Frame();
        Host.Frame();
        return Host.objects.LastOrDefault(g => g.GetComponent<Projectile>() != null);
    }
}
