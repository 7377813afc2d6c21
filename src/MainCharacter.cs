/*
 * Tints the main figure's Image between coldColor and warmColor, moving the blend from prevPerc
 * toward newPerc by deltaTime/fadeTime each frame. Both arguments are local copies, so stopping
 * the coroutine midway leaves the colour at its last blend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainCharacter : MonoBehaviour
{
  private Image sprite;

  public Color warmColor;
  public Color coldColor;
  public int fadeTime;

  void Awake()
  {
    sprite = gameObject.GetComponent<Image>();
  }

  public IEnumerator LerpColor(float prevPerc, float newPerc)
  {
    if (newPerc > prevPerc)
    {
      while (newPerc >= prevPerc)
      {
        sprite.color = Color.Lerp(coldColor, warmColor, prevPerc);
        prevPerc += Time.deltaTime / fadeTime;
        yield return null;
      }
      prevPerc = newPerc;
    }
    // After a rising fade prevPerc equals newPerc, so this branch is skipped.
    if (newPerc < prevPerc)
    {
      while (newPerc <= prevPerc)
      {
        sprite.color = Color.Lerp(coldColor, warmColor, prevPerc);
        prevPerc -= Time.deltaTime / fadeTime;
        yield return null;
      }
      prevPerc = newPerc;
    }
  }
}
