using UnityEngine;

/// <summary>
/// Base of the enemies: how far left it stands, its corner blood effect, its attack marks and its
/// attack sound.
/// </summary>
public class AbsEnemy : MonoBehaviour
{
	public float left;

	public GameObject cornerEffect;

	/// <summary>
	/// The mark shown where the enemy hits, drawn from the frame of that name in marks.
	/// </summary>
	public RectMesh markEffect;

	public FrameSequences marks;

	public AudioClip attackClip;

	public void ShowCornerEffect()
	{
		cornerEffect.SetActive(true);
	}

	public void ShowMarkEffect(string frameName)
	{
		var sequence = marks[frameName];
		var region = sequence[0];
		markEffect.SetSize(region, sequence.useFoot, 1f, sequence.footX, sequence.footY);
		var uv = region.ratioFrame;
		markEffect.SetUV(uv.x, uv.y, uv.width, uv.height, region.isRotated);
		markEffect.gameObject.SetActive(true);
	}
}
