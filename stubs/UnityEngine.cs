// Stand-in for the Unity engine: only what src/ calls, in memory, with a clock (Object.Tick) that the host moves on
// for coroutines and delayed Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using StbImageSharp;

namespace UnityEngine;

public class Object
{
    public string name;
    public static List<GameObject> scene = new();
    static float clock;
    internal static List<(float at, IEnumerator routine)> waiting = new();

    /// <summary>
    /// Makes a bare object that copies only name, tag and position, unlike Unity, which clones
    /// components and children and applies the rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
        clone.transform.position = position;
        return clone;
    }

    /// <summary>
    /// Removes the object at once when t is 0, unlike Unity, which destroys it at the end of the
    /// frame.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => Run(Remove(obj, t));

    static IEnumerator Remove(GameObject obj, float t)
    {
        if (t > 0)
        {
            yield return new WaitForSeconds(t);
        }
        scene.Remove(obj);
    }

    /// <summary>
    /// Includes inactive objects, unlike Unity, which returns only active ones.
    /// </summary>
    public static T FindObjectOfType<T>() => scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    protected static void Run(IEnumerator routine)
    {
        // Yields other than WaitForSeconds continue at once, where Unity waits a frame for null.
        while (routine.MoveNext())
        {
            if (routine.Current is WaitForSeconds wait)
            {
                waiting.Add((clock + wait.seconds, routine));
                return;
            }
        }
    }

    public static void Tick(float seconds)
    {
        // Ignores Time.timeScale, unlike Unity's WaitForSeconds, which uses scaled time.
        clock += seconds;
        foreach (var w in waiting.Where(w => w.at <= clock).ToList())
        {
            waiting.Remove(w);
            Run(w.routine);
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf = true;
    List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public GameObject gameObject => this;
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);

    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component c in components)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // A missing method is skipped silently, unlike Unity, which by default logs an error
            // when no receiver exists.
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
}

public class Transform : Component
{
    public Vector3 position;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Run(routine);
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Collider : Component
{
}

public class Collision
{
    public GameObject gameObject;
}

public class Rigidbody : Component
{
    public bool isKinematic;
}

public class Animator : Behaviour
{
    public string played;
    public void Play(string stateName) => played = stateName;
}

public class AsyncOperation
{
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Vector2
{
    public Vector2(float x, float y)
    {
    }
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Rect
{
    public float width, height;
    public Rect(float x, float y, float width, float height) => (this.width, this.height) = (width, height);
}

public static class Time
{
    public static float timeScale = 1;
}

public static class AudioListener
{
    public static float volume = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    static Dictionary<string, int> saved = new();

    public static void SetInt(string key, int value) => saved[key] = value;
    public static int GetInt(string key) => saved.GetValueOrDefault(key);
    public static bool HasKey(string key) => saved.ContainsKey(key);
    public static void DeleteKey(string key) => saved.Remove(key);
    public static void DeleteAll() => saved.Clear();
}

public enum NetworkReachability
{
    NotReachable,
    ReachableViaLocalAreaNetwork
}

public static class Application
{
    public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    public static string openedURL;

    public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

    public static void OpenURL(string url)
    {
        Debug.Log("open " + url);
        openedURL = url;
    }
}

public enum TextureFormat
{
    DXT1
}

public class Texture2D
{
    public int width, height;
    /// <summary>
    /// Ignores its size arguments, unlike Unity; width and height stay 0 until
    /// LoadImageIntoTexture.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat format, bool mipChain)
    {
    }
}

public class Sprite
{
    public Rect rect;
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { rect = rect };
}

public class WWWForm
{
    public Dictionary<string, string> fields = new();

    public void AddField(string fieldName, string value) => fields[fieldName] = value;
}

// A real HTTP request, over when the constructor returns.
public class WWW : IDisposable
{
    public string text, error;
    byte[] bytes;

    public WWW(string url, WWWForm form = null)
    {
        try
        {
            using HttpClient client = new();
            HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
            bytes = response.Content.ReadAsByteArrayAsync().Result;
            text = Encoding.UTF8.GetString(bytes);
            error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
        }
        catch (Exception e)
        {
            error = e.GetBaseException().Message;
        }
    }

    public void LoadImageIntoTexture(Texture2D tex)
    {
        ImageResult image = ImageResult.FromMemory(bytes);
        tex.width = image.Width;
        tex.height = image.Height;
    }

    public void Dispose()
    {
    }
}
