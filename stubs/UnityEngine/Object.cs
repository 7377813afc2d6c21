// Plain stand-in for the Unity engine: game objects, components and the frame loop that runs the
// scripts' Awake, Start, Update and coroutines. Nothing is drawn and no sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    internal static List<GameObject> scene = new List<GameObject>();
    internal bool destroyed;

    public virtual string name { get; set; }

    public static T FindObjectOfType<T>() where T : Object
    {
      return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
      return scene.Where(g => !g.destroyed && g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public static void Destroy(Object obj)
    {
      obj.destroyed = true;
      if (obj is GameObject gameObject)
      {
        gameObject.components.ForEach(c => c.destroyed = true);
      }
    }

    /// <summary>
    /// As in Unity, a destroyed Object equals null.
    /// </summary>
    public static bool operator ==(Object a, Object b)
    {
      bool aNull = a is null || a.destroyed;
      bool bNull = b is null || b.destroyed;
      return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
      return !(a == b);
    }
  }

  public class GameObject : Object
  {
    internal List<Component> components = new List<Component>();

    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
      this.name = name;
      scene.Add(this);
    }

    public void SetActive(bool value)
    {
      activeSelf = value;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T { gameObject = this };
      components.Add(component);
      if (component is MonoBehaviour behaviour)
      {
        Engine.added.Add(behaviour);
      }
      return component;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public override string name => gameObject.name;

    internal bool running => !destroyed && gameObject.activeSelf;

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component
  {
    public Coroutine StartCoroutine(IEnumerator routine)
    {
      Coroutine coroutine = new Coroutine { routine = routine, owner = this };
      coroutine.Step();
      Engine.coroutines.Add(coroutine);
      return coroutine;
    }

    public void StopCoroutine(Coroutine coroutine)
    {
      coroutine.done = true;
    }

    internal void Call(string method)
    {
      GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }
  }

  public class Coroutine
  {
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal bool done;
    internal int frame;
    internal float until;

    /// <summary>
    /// Runs the routine up to its next yield and notes what it waits for.
    /// </summary>
    internal void Step()
    {
      done = done || !routine.MoveNext();
      frame = Engine.frame;
      until = routine.Current is WaitForSecondsRealtime wait ? Engine.clock + wait.seconds : 0;
    }
  }

  public class WaitForSecondsRealtime
  {
    internal float seconds;

    public WaitForSecondsRealtime(float time)
    {
      seconds = time;
    }
  }

  /// <summary>
  /// The host's part of the stand-in: a new scene, and the frame loop.
  /// </summary>
  public static class Engine
  {
    internal static List<MonoBehaviour> added = new List<MonoBehaviour>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static int frame;
    internal static float clock;

    /// <summary>
    /// Destroys every object of the last scene and clears what Application.Quit set.
    /// </summary>
    public static void NewScene()
    {
      Object.scene.ForEach(Object.Destroy);
      Object.scene.Clear();
      added.Clear();
      coroutines.Clear();
      Application.quitCalled = false;
    }

    /// <summary>
    /// Runs one frame: Awake then Start on behaviours added since the last frame, Update, then
    /// the coroutines whose wait is over.
    /// </summary>
    public static void Frame(float step)
    {
      frame++;
      clock += step;
      Time.deltaTime = step;
      MonoBehaviour[] fresh = added.ToArray();
      added.Clear();
      Array.ForEach(fresh, b => b.Call("Awake"));
      Array.ForEach(fresh, b => b.Call("Start"));
      Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), b => b.Call("Update"));
      foreach (Coroutine coroutine in coroutines.ToArray())
      {
        if (!coroutine.done && coroutine.owner.running && coroutine.frame < frame && coroutine.until <= clock)
        {
          coroutine.Step();
        }
      }
      coroutines.RemoveAll(c => c.done);
      Input.down.Clear();
    }
  }
}
