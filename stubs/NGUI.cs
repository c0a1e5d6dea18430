// Stand-in for NGUI, the UI kit whose widgets the menu and levels drive: their state only, nothing is drawn.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISprite : Behaviour
{
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
