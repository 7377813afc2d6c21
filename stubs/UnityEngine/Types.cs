// Plain stand-in for the Unity engine: input, screen, time, colours and the components the scripts
// use. Nothing is drawn and no sound plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum KeyCode
  {
    Space,
    Escape
  }

  public static class Input
  {
    internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

    public static bool anyKeyDown => down.Count > 0;

    public static bool GetKeyDown(KeyCode key)
    {
      return down.Contains(key);
    }

    /// <summary>
    /// Presses a key for the next frame.
    /// </summary>
    public static void Press(KeyCode key)
    {
      down.Add(key);
    }
  }

  public static class Screen
  {
    public static int width { get; private set; } = 800;
    public static int height { get; private set; } = 600;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
      Screen.width = width;
      Screen.height = height;
    }
  }

  public static class Application
  {
    /// <summary>
    /// Set by Quit, so the host ends its loop.
    /// </summary>
    public static bool quitCalled { get; internal set; }

    /// <summary>
    /// This only sets the flag, while Unity's Quit closes the player.
    /// </summary>
    public static void Quit()
    {
      quitCalled = true;
    }
  }

  public static class Time
  {
    public static float deltaTime { get; internal set; }
  }

  public static class Mathf
  {
    public static float Lerp(float a, float b, float t)
    {
      return a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
  }

  public struct Color
  {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color Lerp(Color from, Color to, float t)
    {
      return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
    }

    public override string ToString()
    {
      return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }
  }

  public struct Vector2
  {
    public float x, y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }

    /// <summary>
    /// Exact comparison here, while Unity's Vector2 == also counts nearly equal vectors as equal.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b)
    {
      return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(Vector2 a, Vector2 b)
    {
      return !(a == b);
    }

    public override bool Equals(object other)
    {
      return other is Vector2 v && this == v;
    }

    public override int GetHashCode()
    {
      return HashCode.Combine(x, y);
    }
  }

  public class Camera : Component
  {
    public Color backgroundColor;
  }

  public class AudioSource : Component
  {
    public float volume;
  }

  public class RectTransform : Component
  {
    public Vector2 sizeDelta;
  }

  /// <summary>
  /// A blank placeholder: the art is missing.
  /// </summary>
  public class Sprite : Object
  {
  }

  public class RangeAttribute : Attribute
  {
    /// <summary>
    /// Both bounds are ignored here; Unity's RangeAttribute keeps them as min and max.
    /// </summary>
    public RangeAttribute(float min, float max)
    {
    }
  }

  public class SerializeField : Attribute
  {
  }
}
