// Part of the stand-in for the Unity engine: the UI text, which nothing draws.
namespace UnityEngine.UI;

public class Text : UnityEngine.Component
{
    public string text;
}
