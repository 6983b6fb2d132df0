/*
 * Builds one mesh for multi-line text, where each inner array is a line and each glyph adds four
 * vertices, two triangles and a color per vertex. One overload takes glyphs from TextFont and the
 * other takes Unity's CharacterInfo. Both record the widest line and the line count in
 * _originalSize, place lines lineHeight apart with alignment offsets, then replace the mesh
 * contents. Color recolors the existing vertices without rebuilding positions.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
public class TextMeshWrapper : MonoBehaviour
{


	public enum HorizontalAlign{
		Left=0,
		Middle,
		Right
	}
	public enum VerticalAlign{
		Top=0,
		Middle,
		Bottom
	}

	public HorizontalAlign horizontalAlign;
	public VerticalAlign verticalAlign;

	Mesh _mesh;

	[SerializeField,HideInInspector]
	Vector2 _originalSize = new Vector2 (0, 0);

	[SerializeField,HideInInspector]
	Color _color = Color.white;

	public bool dynamic = true;

	public int lineHeight=30;

	/// <summary>
	/// Reuses the MeshFilter's shared mesh when there is one; otherwise a new mesh is created and
	/// assigned. Null arrays are replaced with empty ones.
	/// </summary>
	public Mesh mesh {
		get {
			if (_mesh == null) {
				var mf = GetComponent<MeshFilter> ();
				_mesh = mf.sharedMesh;
				if (_mesh == null) {
					_mesh = new Mesh ();
					mf.mesh = _mesh;
				}
				if(dynamic){
					_mesh.MarkDynamic();
				}
				if(_mesh.vertices==null){
					_mesh.vertices = new Vector3[0];
				}
				if(_mesh.uv==null){
					_mesh.uv = new Vector2[0];
				}
				if(_mesh.colors==null){
					_mesh.colors = new Color[0];
				}
				if(_mesh.triangles==null){
					_mesh.triangles = new int[0];
				}
		

			}

			return _mesh;
		}
	}

	public Vector2 LocalSize {
		get {
			return _originalSize;
		}
	}


	public void UpdateMesh (params CharInfo[][] chars)
	{
		Vector2 offset = Vector2.zero;
		int length = 0;
		this._originalSize.Set (0, 0);
		for(int i = 0; i < chars.Length;i++) {
			length+=chars[i].Length;
			var size = TextFont.GetWidth(chars[i]);
			if(size>_originalSize.x){
				_originalSize.x = size;
			}
		}
		// Abs keeps the height positive when lineHeight is negative.
		this._originalSize.y = Mathf.Abs (chars.Length * lineHeight);
		var vertices = new Vector3[length * 4];
		var uvs = new Vector2[length * 4];
		int count = 0;
		switch (verticalAlign) {
		case VerticalAlign.Top:
			
			break;
		// Integer arithmetic: 3 lines at lineHeight 30 start at -45, and each following line sits
		// lineHeight higher, so the lines run at -45, -15 and 15.
		case VerticalAlign.Middle:
			offset.y = -chars.Length*lineHeight/2 ;
			break;
		case VerticalAlign.Bottom:
			
			offset.y = -chars.Length*lineHeight ;
			break;
		default:
			break;
		}
		for (int i = 0; i < chars.Length; i++) {
			switch(horizontalAlign){
			case HorizontalAlign.Left:
				break;
			// Only Middle and Right set offset.x, each from the current line's own width; Left
			// keeps 0.
			case HorizontalAlign.Middle:
				offset.x = - TextFont.GetWidth(chars[i])/2;
				break;
			case HorizontalAlign.Right:
				offset.x = -TextFont.GetWidth(chars[i]);
				break;
			}
			
			// The quads of line i start at vertex 4*count, where count is the number of glyphs in
			// the earlier lines.
			UpdateCharInfoToArray(chars[i],offset,vertices,uvs,4*count);
			count+=chars[i].Length;
			offset.y+=lineHeight;
		}

		var triangles = CreateIndices (length);
		var colors =CreateColor (length, this._color);

		// Clear comes before the new arrays so that vertex data of a different size is never
		// checked against the old triangles. Triangles go last so that they index vertices that
		// already exist.
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}

	/// <summary>
	/// Sums vert widths and truncates to int, so Middle alignment halves with integer division as
	/// well.
	/// </summary>
	private int GetWidth(CharacterInfo[] chars){
		float width = 0;
		for(int i = 0;i < chars.Length;i++){
			width+=chars[i].vert.width;
		}
		return (int)width;
	}


	public void UpdateMesh (params CharacterInfo[][] chars)
	{
		Vector2 offset = Vector2.zero;
		int length = 0;
		this._originalSize.Set (0, 0);
		for(int i = 0; i < chars.Length;i++) {
			length+=chars[i].Length;
			var size = GetWidth(chars[i]);
			if(size>_originalSize.x){
				_originalSize.x = size;
			}
		}

		this._originalSize.y = Mathf.Abs (chars.Length * lineHeight);
		var vertices = new Vector3[length * 4];
		var uvs = new Vector2[length * 4];
		int count = 0;
		switch (verticalAlign) {
		case VerticalAlign.Top:
			
			break;
		case VerticalAlign.Middle:
			offset.y = -chars.Length*lineHeight/2 ;
			break;
		case VerticalAlign.Bottom:
			
			offset.y = -chars.Length*lineHeight ;
			break;
		default:
			break;
		}
		for (int i = 0; i < chars.Length; i++) {
			switch(horizontalAlign){
			case HorizontalAlign.Left:
				break;
			case HorizontalAlign.Middle:
				offset.x = - GetWidth(chars[i])/2;
				break;
			case HorizontalAlign.Right:
				offset.x = -GetWidth(chars[i]);
				break;
			}

			UpdateNativeCharInfoToMesh(chars[i],offset,vertices,uvs,4*count);
			count+=chars[i].Length;
			offset.y+=lineHeight;
		}
		
		var triangles = CreateIndices (length);
		var colors =CreateColor (length, this._color);
		
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = triangles;
	}

	/// <summary>
	/// Each glyph uses the same winding as RectMesh's quad: glyph 2 owns vertices 8 to 11 and gets
	/// indices 8, 11, 9 and 9, 11, 10.
	/// </summary>
	int[] CreateIndices (int size)
	{
		int[] triangles = new int[size * 6];
		for (int i = 0; i < size; i++) {
			triangles [6 * i + 0] = 4 * i + 0;
			triangles [6 * i + 1] = 4 * i + 3;
			triangles [6 * i + 2] = 4 * i + 1;
			triangles [6 * i + 3] = 4 * i + 1;
			triangles [6 * i + 4] = 4 * i + 3;
			triangles [6 * i + 5] = 4 * i + 2;
		}
		return triangles;
	}

	Color[] CreateColor (int size, Color color)
	{
		Color[] colors = new Color[size * 4];
		for (int i = 0; i < size; i++) {
			colors [4 * i + 0] = color;
			colors [4 * i + 1] = color;
			colors [4 * i + 2] = color;
			colors [4 * i + 3] = color;
			
		}
		return colors;
	}

	/// <summary>
	/// Each glyph's top edge lies on the line's y, the glyph extends size.y downward, and the pen
	/// moves right by size.x. V is taken as 1 minus y, so a top-origin rectangle maps onto Unity's
	/// bottom-origin texture space.
	/// </summary>
	void UpdateCharInfoToArray(CharInfo[] info,Vector2 startPos,Vector3[] vertices,Vector2[] uvs,int index){
		for(int j = 0;j < info.Length;j++){
			var size = info[j].size;
			var uv = info[j].uv;
			var left = startPos.x;
			var right = startPos.x+size.x;
			var down = startPos.y-size.y;
			var up = startPos.y;
			
			vertices [index + 4 * j + 0] = new Vector3 (left, down,0);
			vertices [index + 4 * j + 1] = new Vector3 (right, down,0);
			vertices [index + 4 * j + 2] = new Vector3 (right, up,0);
			vertices [index + 4 * j + 3] = new Vector3 (left, up,0);
			
			var u1 =  uv.xMin;
			var u2 = uv.xMax;
			var v1 = 1f-uv.yMax;
			var v2 = 1f-uv.yMin;
			uvs [index + 4 * j + 0] = new Vector2 (u1, v1);
			uvs [index + 4 * j + 1] = new Vector2 (u2, v1);
			uvs [index + 4 * j + 2] = new Vector2 (u2, v2);
			uvs [index + 4 * j + 3] = new Vector2 (u1, v2);
			startPos.x+=size.x;
		}
	}

	/// <summary>
	/// Glyph corners come from vert offsets added to the pen position, in the order top-left,
	/// top-right, bottom-right, bottom-left, and the pen advances by vert.width.
	/// </summary>
	public void UpdateNativeCharInfoToMesh(CharacterInfo[] info,Vector2 startPos,Vector3[] vertices,Vector2[] uvs,int index){
		for(int j = 0;j < info.Length;j++){
			if(!info[j].flipped) {
				var size = new Vector2(info[j].vert.width,-info[j].vert.height);
				var vert = info[j].vert;
				var uv = info[j].uv;
				// This flip and the 1 minus flips below cancel out: uv.y 0.2 with height 0.1 gives
				// tempUV y 0.7, then v1 0.2 and v2 0.3, which is the original range.
				var tempUV = new Rect(uv.x,1-uv.y-uv.height,uv.width,uv.height);
				var left = startPos.x+vert.xMin;
				var right = startPos.x+vert.xMax;
				var up = startPos.y+vert.yMax;
				var down = startPos.y+vert.yMin;
				vertices [index + 4 * j + 0] = new Vector3 (left, up,0);
				vertices [index + 4 * j + 1] = new Vector3 (right, up,0);
				vertices [index + 4 * j + 2] = new Vector3 (right, down,0);
				vertices [index + 4 * j + 3] = new Vector3 (left, down,0);
				var u1 =  tempUV.xMin;
				var u2 = tempUV.xMax;
				var v1 = 1f-tempUV.yMax;
				var v2 = 1f-tempUV.yMin;
				uvs [index + 4 * j + 0] = new Vector2 (u1, v1);
				uvs [index + 4 * j + 1] = new Vector2 (u2, v1);
				uvs [index + 4 * j + 2] = new Vector2 (u2, v2);
				uvs [index + 4 * j + 3] = new Vector2 (u1, v2);
				startPos.x+=size.x;
			}else{
				var size = new Vector2(info[j].vert.width,-info[j].vert.height);
				var vert = info[j].vert;
				var uv = info[j].uv;
				// For flipped glyphs the V range comes from a rectangle of negative height, and
				// the UV corners are written one vertex later than in the unflipped case.
				var tempUV = new Rect(uv.x,1-uv.y,uv.width,-uv.height);
				var left = startPos.x+vert.xMin;
				var right = startPos.x+vert.xMax;
				var up = startPos.y+vert.yMax;
				var down = startPos.y+vert.yMin;

				vertices [index + 4 * j + 0] = new Vector3 (left, up,0);
				vertices [index + 4 * j + 1] = new Vector3 (right, up,0);
				vertices [index + 4 * j + 2] = new Vector3 (right, down,0);
				vertices [index + 4 * j + 3] = new Vector3 (left, down,0);
				var u1 =  tempUV.xMin;
				var u2 = tempUV.xMax;
				var v1 = 1f-tempUV.yMax;
				var v2 = 1f-tempUV.yMin;
				uvs [index + 4 * j + 1] = new Vector2 (u1, v1);
				uvs [index + 4 * j + 2] = new Vector2 (u2, v1);
				uvs [index + 4 * j + 3] = new Vector2 (u2, v2);
				uvs [index + 4 * j + 0] = new Vector2 (u1, v2);
				startPos.x+=size.x;
			}

		}
	}

	public Color Color {
		get {
			return _color;
		}
		set {
			_color = value;
			// vertexCount / 4 is the glyph count, so every vertex gets the new color.
			mesh.colors = CreateColor (mesh.vertexCount / 4, value);
		}
	}


	/// <summary>
	/// Copies the mesh so that later edits no longer reach other objects sharing it.
	/// </summary>
	[ContextMenu("UniqueMesh")]
	public void InstantiateUniqueMesh ()
	{
		this._mesh = Instantiate (mesh) as Mesh;
		GetComponent<MeshFilter> ().mesh = this._mesh;
	}

}
