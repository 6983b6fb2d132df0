/*
 * Enabling or disabling toggles the collider and sets every listed widget to alpha 1 or 0.4.
 * OnClick calls clickDelegate only when one is set.
 */
using UnityEngine;


public class UISimpleButton : MonoBehaviour
{
    public new Collider collider;

	public UIWidget[] widgets;

	public System.Action clickDelegate;

	public void SetEnabled(bool isEnabled)
	{
        float alpha = 0.4f;
        if (isEnabled)
        {
            alpha = 1f;
        }
        this.collider.enabled = isEnabled;
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].alpha = alpha;
        }
	}

	public float alpha
	{
		set
		{
			for (int i = 0; i < widgets.Length; i++)
			{
				widgets[i].alpha = value;
			}
		}
	}
	
	void OnClick()
	{
		if (clickDelegate != null)
		{
			clickDelegate();
		}
	}
}
