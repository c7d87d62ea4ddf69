// Stand-in for the NGUI widgets that the menus use: they hold their values, nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour { public float sliderValue; }
public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public int depth; }
