using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class GameManager : MonoBehaviour
{
  private int homeScore = 0;
  private int negSum = 41;
  public static int scoreSum = 68;
  [SerializeField]
  private float fadeTime = 4;
  public Mood mood;
  [SerializeField]
  private float prevPerc = 0.0f;
  [SerializeField]
  private float newPerc = 0f;

  private Camera cam;
  public Color warmColor;
  public Color coldColor;

  private MainCharacter mainCharacter;
  private Coroutine colorFade;

  private List<Character> activeCharacters;

  public enum Mood
  {
    VeryCold,
    Cold,
    Neutral,
    Warm,
    VeryWarm
  }

  public static GameManager gameManager { get; private set; }

  void Awake() // triggers when object is created
  {
    if (gameManager == null)
    {
      gameManager = this;
    }
    else if (gameManager != this)
    {
      Destroy(gameObject);
    }

    gameObject.name = "GameManager";
  }

  void Start() // triggers when object is active
  {
    cam = FindObjectOfType<Camera>();
    mainCharacter = FindObjectOfType<MainCharacter>();

    homeScore = 0;
    mood = Mood.Neutral;
    prevPerc = newPerc;

    activeCharacters = new List<Character>();

    UpdateScore(0);
  }

  //triggers every frame
  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      Quit();
    }
  }

  public void UpdateScore(int score)
  {
    CountActive();
    homeScore += score;
    // Shifts the score by negSum and divides by scoreSum, e.g. home score 0 gives (0+41)/68 ≈
    // 0.60, Warm.
    newPerc = homeScore + negSum;
    newPerc = newPerc / scoreSum;

    // specific check for if the Rapist Character is active
    // if active, make score to zero to emphasize extremely cold mood
    int activeCount = 0;
    foreach (Character character in activeCharacters)
    {
      if (character.isActive == true)
      {
        activeCount++;
      }
    }
    
    // Forces the coldest value only when exactly one person is active and that person's object
    // name matches.
    if (activeCount == 1)
    {
      if (activeCharacters[0].name == "Rapist")
      {
        newPerc = 0;
      }
    }

    StartCoroutine(LerpBG());
    // Both fades start from the same prevPerc, so the background and main figure move together;
    // the figure's last fade is stopped so that it can't finish last with an older colour.
    if (colorFade != null)
    {
      StopCoroutine(colorFade);
    }
    colorFade = StartCoroutine(mainCharacter.LerpColor(prevPerc, newPerc));

    // Set the mood to match the score
    if (newPerc >= .8f)
    {
      mood = Mood.VeryWarm;
    }
    else if (newPerc < .8f && newPerc >= .6f)
    {
      mood = Mood.Warm;
    }
    else if (newPerc < .6f && newPerc >= .4f)
    {
      mood = Mood.Neutral;
    }
    else if (newPerc < .4f && newPerc >= .2f)
    {
      mood = Mood.Cold;
    }
    else if (newPerc < .2f)
    {
      mood = Mood.VeryCold;
    }
    else
    {
      mood = Mood.Neutral;
    }

    // The list is rebuilt on every call by CountActive, so it must be emptied here or entries
    // would repeat.
    activeCharacters.Clear();
  }

  IEnumerator LerpBG()
  {
    if (newPerc > prevPerc)
    {
      while (newPerc >= prevPerc)
      {
        cam.backgroundColor = Color.Lerp(coldColor, warmColor, prevPerc);
        // Moves 1/fadeTime per second, e.g. a full 0 to 1 change takes 4 seconds with the default.
        prevPerc += Time.deltaTime / fadeTime;
        yield return null;
      }
      // Snaps to the exact target because stepping overshoots it slightly.
      prevPerc = newPerc;
    }
    if (newPerc < prevPerc)
    {
      while (newPerc <= prevPerc)
      {
        cam.backgroundColor = Color.Lerp(coldColor, warmColor, prevPerc);
        prevPerc -= Time.deltaTime / fadeTime;
        yield return null;
      }
      prevPerc = newPerc;
    }
  }

  /// <summary>
  /// Gathers all active people in the scene; it appends, so it relies on the list being empty
  /// beforehand.
  /// </summary>
  void CountActive()
  {
    foreach (Character character in FindObjectsOfType<Character>())
    {
      if (character.isActive == true)
      {
        activeCharacters.Add(character);
      }
    }
  }

  public void Quit()
  {
    Application.Quit();
  }
}
