// Stand-in for NGUI (not NGUI): the widgets' values only. Nothing is drawn; a label prints the
// text it is given.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	string _text = "";

	public string text
	{
		get { return _text; }
		set { _text = value; Console.WriteLine("ui: " + name + " = " + value); }
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}
