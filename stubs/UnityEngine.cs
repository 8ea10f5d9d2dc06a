// Stand-in for the Unity engine: only the members that SimuZen's installers and the start call.
// There are no frames, assets, screens or headsets here; the host sets Application.dataPath.
using System;
using System.Collections;

namespace UnityEngine {
  public class Object {
    public string name;

    public static T Instantiate<T>(T original) where T : Object {
      // The clone keeps the original's name here, while Unity appends "(Clone)" to it. The tests
      // match prefab names on this.
      return (T) original.MemberwiseClone();
    }
  }

  public class GameObject : Object {
    public GameObject(string name) {
      this.name = name;
    }

    public T AddComponent<T>() where T : Component {
      return (T) AddComponent(typeof(T));
    }

    public Component AddComponent(Type type) {
      var component = (Component) Activator.CreateInstance(type);
      component.gameObject = this;
      component.name = name;
      return component;
    }
  }

  public class Component : Object {
    public GameObject gameObject;
  }

  public class MonoBehaviour : Component {
    // No frames here: the routine runs to its end at once
    public void StartCoroutine(IEnumerator routine) {
      while (routine.MoveNext()) {}
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class SerializeField : Attribute {}

  public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine($"Warning: {message}");
  }

  public static class Application {
    public static string dataPath;
    // A player's executable is named after its product (player settings; a test may set it)
    public static string productName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
  }

  public struct Resolution {
    public int width, height;
  }

  public static class Screen {
    public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
    public static bool fullScreen = true;

    public static void SetResolution(int width, int height, bool fullscreen) {
      currentResolution = new Resolution { width = width, height = height };
      fullScreen = fullscreen;
    }
  }

  public static class QualitySettings {
    private static int level;

    public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    public static int GetQualityLevel() => level;
  }

  public static class Resources {
    // No assets here: a blank GameObject named after the path
    public static T Load<T>(string path) where T : Object => new GameObject(path) as T;
  }
}

namespace UnityEngine.XR {
  public static class XRSettings {
    public static bool enabled;
    public static string loadedDeviceName = "";

    public static void LoadDeviceByName(string deviceName) => loadedDeviceName = deviceName;
  }

  public static class XRDevice {
    // No headset here
    public static bool isPresent => false;
  }
}

namespace UnityEngine.Assertions {
  public static class Assert {}
}

namespace UnityEngine.SceneManagement {
  public static class SceneManager {}
}
