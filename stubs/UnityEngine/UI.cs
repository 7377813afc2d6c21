// Plain stand-in for Unity's UI, scene and audio namespaces: the components hold their values and
// nothing is drawn.
namespace UnityEngine.UI
{
  public class Image : Component
  {
    public Sprite sprite;
    public Color color;
  }

  public class Text : Component
  {
  }

  public class Button : Component
  {
    public SpriteState spriteState;
  }

  public struct SpriteState
  {
    public Sprite pressedSprite;
  }
}

// The scripts only import these two; a namespace exists for them only once it holds a type.
namespace UnityEngine.SceneManagement
{
  internal class Placeholder
  {
  }
}

namespace UnityEngine.Audio
{
  internal class Placeholder
  {
  }
}
