// Stand-in for Unity's UI package (UnityEngine.UI): the two members that src/ uses.
namespace UnityEngine.UI
{
    public class Button : Component { public bool interactable = true; }

    public class Text : Component { public string text = ""; }
}
