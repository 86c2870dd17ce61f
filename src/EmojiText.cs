/// <summary>
/// The Text that shows notices and chat lines with emoji quads.
/// </summary>
public class EmojiText : UnityEngine.UI.Text
{
}
