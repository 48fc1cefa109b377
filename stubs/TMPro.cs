// Stand-in for TextMeshPro: a UI text that holds what it shows.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component
{
    public string text;
}
