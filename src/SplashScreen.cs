/*
 * Fades a black cover from opaque to clear while raising the music to maxVolume, then shows the
 * headphones text and waits for input. Any key, or startTimer real seconds without one, fades the
 * cover back to opaque and turns the splash object off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
  public Image fadeBlack;
  public Text headphones;
  public float startTimer = 10;
  public float fadeTime;
  public Color fadeSolid;
  public Color fadeTransparent;
  [SerializeField]
  private bool canPress = false;
  [SerializeField]
  private bool autoStart = false;
  public AudioSource audioSource;
  [Range(0,1)]
  public float maxVolume;
  private Coroutine autoStartRoutine;

  void Start()
  {
    canPress = false;
    autoStart = false;
    audioSource.volume = 0;
    fadeBlack.color = fadeSolid;
    StartCoroutine(Fade());
  }

  private void Update()
  {
    if (canPress)
    {
      if (!autoStart)
      {
        // AutoStart sets autoStart before its first yield, so only one timer is started.
        autoStartRoutine = StartCoroutine(AutoStart());
      }
      if (Input.anyKeyDown)
      {
        if (autoStartRoutine != null)
        {
          // Stopping the timer keeps it from starting a second fade-out.
          StopCoroutine(autoStartRoutine);
        }
        canPress = false;
        StartCoroutine(LoadMainScene());
      }
    }
  }

  IEnumerator Fade()
  {
    float delta = 0;
    while (delta <= 1)
    {
      fadeBlack.color = Color.Lerp(fadeSolid, fadeTransparent, delta);
      audioSource.volume = Mathf.Lerp(0, maxVolume, delta);
      // A fadeTime of 2 makes delta reach 1 after about two seconds.
      delta += Time.deltaTime / fadeTime;
      yield return null;
    }
    headphones.gameObject.SetActive(true);
    canPress = true;
  }

  IEnumerator LoadMainScene()
  {
    float delta = 0;
    while (delta <= 1)
    {
      fadeBlack.color = Color.Lerp(fadeTransparent, fadeSolid, delta);
      delta += Time.deltaTime / fadeTime;
      yield return null;
    }
    fadeBlack.color = fadeSolid;
    gameObject.SetActive(false);
  }

  IEnumerator AutoStart()
  {
    autoStart = true;

    // Realtime waiting ignores Time.timeScale.
    yield return new WaitForSecondsRealtime(startTimer);

    canPress = false;
    StartCoroutine(LoadMainScene());
  }
}
