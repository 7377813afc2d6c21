/*
 * Polls the screen size each frame and raises ScreenSizeChangeEvent with the new width and height
 * only when the size differs from the last one seen. Awake records the starting size, so nothing
 * fires until it changes, and sets the static instance.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour
{
  public delegate void ScreenSizeChangeEventHandler(int Width, int Height);
  public event ScreenSizeChangeEventHandler ScreenSizeChangeEvent;

  protected virtual void OnScreenSizeChange(int Width, int Height)
  {
    // An event with no subscribers is null.
    if(ScreenSizeChangeEvent != null)
    {
      ScreenSizeChangeEvent(Width, Height);
    }
  }

  private Vector2 lastScreenSize;

  public static WindowManager instance;

  private void Awake()
  {
    lastScreenSize = new Vector2(Screen.width, Screen.height);
    instance = this;
  }

  private void Update()
  {
    Vector2 currentScreenSize = new Vector2(Screen.width, Screen.height);
    if(lastScreenSize != currentScreenSize)
    {
      lastScreenSize = currentScreenSize;
      OnScreenSizeChange(Screen.width, Screen.height);
    }
  }
}
