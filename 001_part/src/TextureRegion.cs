/*
 * An atlas frame asset that holds a pixel frame rectangle, a rotation flag, trim offsets, the
 * untrimmed source size and the materials that draw the frame. RectMesh's region SetSize reads its
 * sizes and trim values. ratioFrame turns the frame into texture fractions using the first
 * material's main texture size, or 20 by 20 when that texture is missing.
 */
using UnityEngine;

public class TextureRegion : ScriptableObject
{

	[SerializeField]
	Material[] _materials;


	[SerializeField]
	Rect _frame ;
	[SerializeField]
	bool _rotated;
	[SerializeField]
	Rect _spriteSourceSize;
	[SerializeField]
	float _sourceWidth;
	[SerializeField]
	float _sourceHeight;
	[SerializeField]
	float _scale;
	[SerializeField]
	bool _trimmed;

	/// <summary>
	/// The int cast drops any fractional pixel part.
	/// </summary>
	public int width {
		get {
			return (int)_frame.width;
		}
	}

	public int height {
		get {
			return (int)_frame.height;
		}
	}

	public float trimLeft {
		get {
			return _spriteSourceSize.x;
		}
	}

	public float trimTop {
		get {
			return _spriteSourceSize.y;
		}
	}

	public float sourceWidth {
		get {
			return _sourceWidth;
		}
	}

	public float sourceHeight {
		get {
			return _sourceHeight;
		}
	}

	public float scale {
		get {
			return _scale;
		}
	}

	public bool trimmed {
		get {
			return _trimmed;
		}
	}

	public Texture2D texture
	{
		get {
			return _materials[0].mainTexture as Texture2D;
		}
	}

	public Rect ratioFrame{
		get {
			int textureWidth = 20;
			int textureHeight = 20;
			if(texture!=null){
			
				textureWidth = texture.width;
				textureHeight = texture.height;
			}

			// A rotated frame has its width and height swapped: frame (100, 50, 30, 60) on a
			// 200x100 texture gives (0.5, 0.5, 0.3, 0.3).
			if(_rotated){
				return new Rect(_frame.x/textureWidth,_frame.y/textureHeight,_frame.height/textureWidth,_frame.width/textureHeight);
			}else{
				return new Rect(_frame.x/textureWidth,_frame.y/textureHeight,_frame.width/textureWidth,_frame.height/textureHeight);
			}
		}
	}

	public bool isRotated {
		get {
			return _rotated;
		}
	}

	public bool hasMaterials {
		get {
			return _materials != null;
		}
	}

	public int materialCount {
		get {
			return _materials.Length;
		}
	}

	public Material GetMaterial(int index){
		return _materials[index];
	}

		/// <summary>
		/// 找到一个含用该ShaderMaterial
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public Material FindMaterial(Shader s){
		
				for(int i = 0; i < _materials.Length; i++) {
			
						if(_materials[i].shader==s){
				
								return _materials[i];
						}
				}
		
				return null;
	
		}

	/// <summary>
	/// Returns the first material using the shader, or -1 when none does.
	/// </summary>
	public int IndexOf (Shader s)
	{
		for (int i = 0; i < _materials.Length; i++) {
			if(_materials[i].shader==s){
				return i;
			}
		}
		return -1;
	}



}
