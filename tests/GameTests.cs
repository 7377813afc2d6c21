/*
 * Checks the example's behaviour end to end. Each test rebuilds the scene, advances simulated time
 * with Program.Pass and drives input through Input.Press or direct calls to SwitchActiveState. It
 * then asserts on splash alpha and visibility, mood, colours and sizes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds the example's scene and runs frames as the program does. The stand-in's state
/// is static, so the tests stay in one class and run one at a time.
/// </summary>
public class GameTests
{
  /// <summary>
  /// First throws if no person has that name, so a misspelt name fails the test.
  /// </summary>
  static Character Person(string name) => Program.people.First(p => p.name == name);

  static void AssertNear(Color expected, Color actual)
  {
    // Sums the absolute red, green and blue differences, ignoring alpha; a total under .05 counts
    // as near.
    Assert.True(Math.Abs(expected.r - actual.r) + Math.Abs(expected.g - actual.g) + Math.Abs(expected.b - actual.b) < .05f, $"{actual} is not near {expected}");
  }

  [Fact]
  public void SplashFadesInThenOutOnAKey()
  {
    Program.BuildScene();
    Program.Pass(3.5f);
    // With fadeTime 3, alpha should be near 0 after 3.5 s; the tolerance absorbs frame rounding.
    Assert.Equal(0, Program.splash.fadeBlack.color.a, .05);
    Assert.True(Program.splash.headphones.gameObject.activeSelf);
    Input.Press(KeyCode.Space);
    Program.Pass(3.5f);
    Assert.Equal(1, Program.splash.fadeBlack.color.a);
    Assert.False(Program.splash.gameObject.activeSelf);
  }

  [Fact]
  public void SplashIgnoresAnEarlyKeyAndStartsByItselfAfterStartTimer()
  {
    Program.BuildScene();
    Program.Pass(1);
    Input.Press(KeyCode.Space);
    Program.Pass(2.5f);
    Assert.Equal(0, Program.splash.fadeBlack.color.a, .05);
    Program.Pass(9);
    Assert.True(Program.splash.gameObject.activeSelf);
    Program.Pass(4);
    Assert.False(Program.splash.gameObject.activeSelf);
  }

  [Fact]
  public void AClickTurnsAPersonOnAndASecondClickOff()
  {
    Program.BuildScene();
    Program.Pass(1);
    Character mother = Person("Mother");
    Image image = mother.GetComponent<Image>();
    AudioSource audio = mother.GetComponent<AudioSource>();
    // Calls the same method the console's click command uses.
    mother.SwitchActiveState();
    Program.Pass(1.5f);
    Assert.Same(mother.activeSprite, image.sprite);
    Assert.Same(mother.inactiveSprite, mother.GetComponent<Button>().spriteState.pressedSprite);
    Assert.Equal(mother.maxVolume, audio.volume);
    mother.SwitchActiveState();
    Program.Pass(1.5f);
    Assert.Same(mother.inactiveSprite, image.sprite);
    Assert.Equal(0, audio.volume);
  }

  [Fact]
  public void NegativePeopleMakeItVeryColdAndPositiveOnesVeryWarm()
  {
    Program.BuildScene();
    Program.Pass(3);
    foreach (Character person in Program.people.Where(p => p.charScore < 0))
    {
      person.SwitchActiveState();
    }
    Program.Pass(4);
    Assert.Equal(GameManager.Mood.VeryCold, GameManager.gameManager.mood);
    AssertNear(Program.coldColor, Program.cam.backgroundColor);
    AssertNear(Program.coldColor, Program.figure.color);
    foreach (Character person in Program.people)
    {
      // Flipping everyone turns the negatives off and the positives on. The mood is checked with
      // no frames passing, so a switch alone must update it.
      person.SwitchActiveState();
    }
    Assert.Equal(GameManager.Mood.VeryWarm, GameManager.gameManager.mood);
  }

  [Fact]
  public void RapistAloneIsVeryColdWithAnotherTheScoreDecides()
  {
    Program.BuildScene();
    Program.Pass(1);
    Person("Rapist").SwitchActiveState();
    Assert.Equal(GameManager.Mood.VeryCold, GameManager.gameManager.mood);
    Person("Mother").SwitchActiveState();
    // The expected mood for Rapist at -10 together with Mother at 10 is Warm.
    Assert.Equal(GameManager.Mood.Warm, GameManager.gameManager.mood);
    Person("Mother").SwitchActiveState();
    Assert.Equal(GameManager.Mood.VeryCold, GameManager.gameManager.mood);
    Program.Pass(4);
    AssertNear(Program.coldColor, Program.figure.color);
  }

  [Fact]
  public void AfterAResizeEachPersonIsSquare()
  {
    Program.BuildScene();
    Program.Pass(1);
    Screen.SetResolution(1000, 700, false);
    Program.Layout();
    Program.Pass(.1f);
    // 1000 / 8 people gives a width of 125; the test expects the height to match after five
    // frames.
    Assert.All(Program.people, p => Assert.Equal(new Vector2(125, 125), p.GetComponent<RectTransform>().sizeDelta));
  }

  [Fact]
  public void EscapeQuits()
  {
    Program.BuildScene();
    Program.Pass(.1f);
    Input.Press(KeyCode.Escape);
    // Pass(step) runs exactly one frame, the only frame in which the press counts.
    Program.Pass(Program.step);
    Assert.True(Application.quitCalled);
  }
}
