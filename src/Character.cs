/*
 * Toggles a UI character on and off. Each toggle swaps the shown and pressed sprites, adds or
 * removes charScore from GameManager's score, and fades its audio over one second. It also keeps
 * its rectangle square by copying width into height a frame after Start and again after each
 * WindowManager size change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Character : MonoBehaviour
{
  public string charName;
  [Range(-10,10)]
  public int charScore = 0;
  public bool isActive = false;
  public Sprite activeSprite;
  public Sprite inactiveSprite;
  private Image spriteImage;
  private Button charButton;
  private SpriteState spriteState;
  [Range(0,1)]
  public float maxVolume = .5f;
  private AudioSource audioSource;
  private RectTransform rt;

  void Awake()
  {
    audioSource = GetComponent<AudioSource>();
    // Starting silent means the first activation fades in from zero.
    audioSource.volume = 0;

    spriteImage = GetComponent<Image>();
    spriteImage.sprite = inactiveSprite;

    charButton = GetComponent<Button>();
  }

  void Start()
  {
    // Subscribing in Start relies on WindowManager.Awake having already set instance.
    WindowManager.instance.ScreenSizeChangeEvent += new WindowManager.ScreenSizeChangeEventHandler(Instance_ScreenSizeChangeEvent);
    rt = GetComponent<RectTransform>();
    StartCoroutine(DelayWidth());

    isActive = false;

    spriteState = new SpriteState();
    // SpriteState is a struct, so this is a copy that only takes effect once it is assigned back
    // to the button.
    spriteState = charButton.spriteState;
    spriteState.pressedSprite = activeSprite;
    charButton.spriteState = spriteState;
  }

  public void SwitchActiveState()
  {
    isActive = !isActive;
    if (isActive == true)
    {
      spriteImage.sprite = activeSprite;
      spriteState.pressedSprite = inactiveSprite;
      GameManager.gameManager.UpdateScore(charScore);
      StartCoroutine(VolumeFade(maxVolume));
    }
    else if (isActive == false)
    {
      spriteImage.sprite = inactiveSprite;
      spriteState.pressedSprite = activeSprite;
      // Subtracting the same charScore undoes the activation's change, so toggling twice leaves
      // the total as it was.
      GameManager.gameManager.UpdateScore(-charScore);
      StartCoroutine(VolumeFade(0));
    }
    charButton.spriteState = spriteState;
  }

  IEnumerator VolumeFade(float volume)
  {
    float perc = 0;
    float initVolume = audioSource.volume;
    // At 60 frames per second perc grows by about 0.0167 per frame, so the fade takes roughly 60
    // frames.
    float fadeTime = 1f;
    while(perc <= 1)
    {
      audioSource.volume = Mathf.Lerp(initVolume, volume, perc);
      perc += Time.deltaTime / fadeTime;
      yield return null;
    }
    audioSource.volume = volume;
  }

  IEnumerator DelayWidth()
  {
    // Waiting one frame lets layout settle the width before height copies it.
    yield return 0;
    rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.x);
  }

  void Instance_ScreenSizeChangeEvent(int Width, int Height)
  {
    StartCoroutine(DelayWidth());
  }

}
