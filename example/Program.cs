/*
 * Builds a scene of a camera, window and game managers, a main figure, eight clickable people and
 * a splash screen, then runs it at 50 frames per simulated second. Main reads console commands and
 * turns each into a key press, a click, a resize or a wait. After each known command it lets time
 * pass with Pass, which prints the splash, mood, colour and per-person state. BuildScene must run
 * before Pass or Layout, because both read the static fields it fills.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene from the scripts, runs frames and takes typed commands.
/// </summary>
public static class Program
{
  /// <summary>
  /// Each frame advances the clock by 0.02 s, so one simulated second is 50 frames.
  /// </summary>
  public const float step = 1 / 50f;
  public static readonly Color warmColor = new Color(1, .6f, .2f);
  public static readonly Color coldColor = new Color(.2f, .4f, 1);
  /// <summary>
  /// Each pair becomes one person's object name, charName and charScore; the tests expect the
  /// negative scores to cool the mood and the positive ones to warm it.
  /// </summary>
  static readonly (string name, int score)[] cast =
  {
    ("Rapist", -10), ("Thief", -9), ("Liar", -8), ("Drunk", -8), ("Bully", -6),
    ("Mother", 10), ("Friend", 9), ("Child", 8)
  };

  public static SplashScreen splash;
  public static Camera cam;
  public static Image figure;
  public static Character[] people;

  public static void Main()
  {
    BuildScene();
    Pass(1);
    string line;
    // The loop ends when a script calls Application.Quit, which Escape does, or when input runs
    // out.
    while (!Application.quitCalled && (line = Console.ReadLine()) != null)
    {
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      // Any two-word line looks for a person by name; this gives null when no name matches.
      Character person = words.Length == 2 ? people.FirstOrDefault(p => p.name == words[1]) : null;
      // Key, click and resize commands are followed by one second of frames.
      float seconds = 1;
      if (line == "key" || line == "esc")
      {
        // The press lasts one frame only, because each frame clears the pressed keys when it ends.
        Input.Press(line == "key" ? KeyCode.Space : KeyCode.Escape);
      }
      else if (words.Length == 2 && words[0] == "click" && person != null)
      {
        // What the scene's button does on a click.
        person.SwitchActiveState();
      }
      else if (words.Length == 3 && words[0] == "resize" && int.TryParse(words[1], out int width) && int.TryParse(words[2], out int height))
      {
        Screen.SetResolution(width, height, false);
        Layout();
      }
      else if (!(words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds)))
      {
        Console.WriteLine($"Unknown command or person: {line}");
        continue;
      }
      Pass(seconds);
    }
  }

  public static void BuildScene()
  {
    // Destroys the previous scene, so BuildScene can run again, as each test does.
    Engine.NewScene();
    cam = new GameObject("Camera").AddComponent<Camera>();
    new GameObject("WindowManager").AddComponent<WindowManager>();
    GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
    gameManager.warmColor = warmColor;
    gameManager.coldColor = coldColor;
    GameObject main = new GameObject("MainCharacter");
    figure = main.AddComponent<Image>();
    MainCharacter mainCharacter = main.AddComponent<MainCharacter>();
    mainCharacter.warmColor = warmColor;
    mainCharacter.coldColor = coldColor;
    mainCharacter.fadeTime = 2;

    // Awake and Start of every added script run only in the next frame, so all components are in
    // place before they run.
    people = cast.Select(c =>
    {
      GameObject person = new GameObject(c.name);
      person.AddComponent<Image>();
      person.AddComponent<Button>();
      person.AddComponent<AudioSource>();
      person.AddComponent<RectTransform>();
      Character character = person.AddComponent<Character>();
      character.charName = c.name;
      character.charScore = c.score;
      character.activeSprite = new Sprite();
      character.inactiveSprite = new Sprite();
      character.maxVolume = .5f;
      return character;
    }).ToArray();
    // Runs before the splash is built, because Layout needs people.
    Layout();

    GameObject splashObject = new GameObject("SplashScreen");
    splash = splashObject.AddComponent<SplashScreen>();
    splash.fadeBlack = splashObject.AddComponent<Image>();
    splash.headphones = new GameObject("Headphones").AddComponent<Text>();
    // The headphones text starts hidden; the tests expect the fade-in to show it.
    splash.headphones.gameObject.SetActive(false);
    splash.audioSource = splashObject.AddComponent<AudioSource>();
    splash.fadeTime = 3;
    splash.fadeSolid = new Color(0, 0, 0, 1);
    splash.fadeTransparent = new Color(0, 0, 0, 0);
    splash.maxVolume = .8f;
  }

  /// <summary>
  /// Lays the people out in a row, as Unity's layout would: each gets an equal share of the width.
  /// </summary>
  public static void Layout()
  {
    foreach (Character person in people)
    {
      RectTransform rt = person.GetComponent<RectTransform>();
      // Integer division: 800 / 8 gives 100, and 1000 / 8 gives 125. The height keeps whatever
      // value it already has.
      rt.sizeDelta = new Vector2(Screen.width / people.Length, rt.sizeDelta.y);
    }
  }

  /// <summary>
  /// Lets the given seconds of frames pass, then prints the state.
  /// </summary>
  public static void Pass(float seconds)
  {
    // The half-step margin stops float drift from adding a frame. Pass(1) runs 50 frames,
    // Pass(0.1) runs 5 and Pass(0.01) runs none. The loop stops early once Quit has been called.
    for (float t = 0; t < seconds - step / 2 && !Application.quitCalled; t += step)
    {
      Engine.Frame(step);
    }
    Console.WriteLine($"after {seconds} s: splash {(splash.gameObject.activeSelf ? "shows" : "hidden")}, black alpha {splash.fadeBlack.color.a:F2}, headphones {(splash.headphones.gameObject.activeSelf ? "shown" : "hidden")}, volume {splash.audioSource.volume:F2}");
    Console.WriteLine($"mood {GameManager.gameManager.mood}, background {cam.backgroundColor}, figure {figure.color}");
    foreach (Character person in people)
    {
      Vector2 size = person.GetComponent<RectTransform>().sizeDelta;
      Console.WriteLine($"  {person.name}: {(person.isActive ? "on" : "off")}, {(person.GetComponent<Image>().sprite == person.activeSprite ? "active" : "inactive")} sprite, volume {person.GetComponent<AudioSource>().volume:F2}, {size.x}x{size.y}");
    }
  }
}
