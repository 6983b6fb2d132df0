/*
 * Drives a single four-vertex quad on the sibling MeshFilter, building positions, colors and UVs
 * from serialized settings. Vertices run bottom-left, bottom-right, top-right, top-left, and both
 * triangles index that order. _part is a sub-rectangle in unit space that crops both the quad and
 * its UVs, and _scaleFactor multiplies every size. The stored size, color and UV are replayed when
 * the mesh is first fetched. zOffset, ScaleFactor and Part re-run SetSize with the stored size,
 * and Part also reapplies the UVs.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
public class RectMesh : MonoBehaviour
{
		Mesh _mesh;
		public bool hasUV;
		private float _zOffset = 0f;

		public Mesh mesh {
				get {
						// _mesh is assigned before SetSize and the other setters run, because they
						// read this property again; with _mesh already set, that inner read
						// returns at once instead of recursing.
						if (_mesh == null) {
								var mf = GetComponent<MeshFilter> ();
								if (mf.sharedMesh == null) {
										_mesh = new Mesh ();
								} else {
										_mesh = mf.sharedMesh;
								}
								SetSize (_originalSize.x, _originalSize.y);
								Color = this._color;
								if (hasUV) {
										SetUV (_originalUV.x, _originalUV.y, _originalUV.width, _originalUV.height, _uvRotated);
								}
								// Triangles are set after the vertices, so indices 0 to 3 refer to
								// vertices that already exist.
								_mesh.triangles = new int[]{
										0, 3, 1, // 左下 左上 右下
										1, 3, 2  // 右下 左上 右上
								};
								_mesh.RecalculateNormals ();
								mf.mesh = _mesh;
						}
			
						return _mesh;
				}
		}

		[SerializeField]
		private bool _uvRotated = false;

		Rectangle _rectangle;
	
		public Rectangle rectangle {
				get {
						if (this._rectangle == null) {
								this._rectangle = GetComponent<Rectangle> ();
						}
						return this._rectangle;
				}
		}

		public Vector2 OrginalSize {
				get {
						return this._originalSize;
				}
		}

	
		/// <summary>
		/// Centers the quad on the origin and keeps only the _part share of it. Example: size
		/// 100x50, scale factor one and full part give left -50, right 50, down -25, up 25; with
		/// _part.xMin 0.5 the left edge moves to 0 while the right edge stays at 50.
		/// </summary>
		public void SetSize (float width, float height)
		{
				this._originalSize.Set (width, height);
				width *= _scaleFactor.x;
				height *= _scaleFactor.y;
				var halfWidth = width / 2;
				var halfHeight = height / 2;
				var left = width * _part.xMin - halfWidth;
				var right = width * _part.xMax - halfWidth;
				var up = height * _part.yMax - halfHeight;
				var down = height * _part.yMin - halfHeight;
				mesh.vertices = new Vector3[]{
						new Vector3 (left,  down,_zOffset), // 左下
						new Vector3 (right, down,_zOffset), // 右下
						new Vector3 (right,   up,_zOffset), // 右上
						new Vector3 (left,    up,_zOffset)  // 左上
				};
				mesh.RecalculateBounds ();
		}

		public float footX = 0f;
		public float footY = 0f;
		public float scale = 1f;

		public bool useFoot = false;

		/// <summary>
		/// The parameters useFoot, scale, footX and footY hide the fields of the same names, which
		/// this method leaves unchanged; scale multiplies only the foot point, not the frame size.
		/// </summary>
		public void SetSize (TextureRegion region,bool useFoot,float scale,float footX,float footY)
		{
				var width = (float)region.width;
				var height = (float)region.height;
				var trimLeft = region.trimLeft;
				var trimTop = region.trimTop;
				var sourceWidth = region.sourceWidth;
				var sourceHeight = region.sourceHeight;
				var trimmed = region.trimmed;
		
				this._originalSize.Set (width, height);
				footX = footX*this._scaleFactor.x*scale;
				footY = footY*this._scaleFactor.y*scale;
				width *= _scaleFactor.x;
				height *= _scaleFactor.y;
				trimLeft *= _scaleFactor.x;
				trimTop *= _scaleFactor.y;
				sourceWidth *= _scaleFactor.x;
				sourceHeight *= _scaleFactor.y;
				var halfWidth = width / 2;
				var halfHeight = height / 2;
				var halfSourceWidth = sourceWidth / 2;
				var halfSourceHeight = sourceHeight / 2;
				float left, right, up, down;
				if (!useFoot) {
						// Trimmed frames sit inside the untrimmed source box centered on the
						// origin. Example: source 100x100, frame 40x20, trimLeft 10, trimTop 5 and
						// full part give left -40, right 0, up 45, down 25.
						if (trimmed) {
								left = trimLeft + width * _part.xMin - halfSourceWidth;
								right = trimLeft + width * _part.xMax - halfSourceWidth;
								up = halfSourceHeight - (height * (1f - _part.yMax) + trimTop);
								down = halfSourceHeight - (height * (1f - _part.yMin) + trimTop);
						} else {
								left = width * _part.xMin - halfWidth;
								right = width * _part.xMax - halfWidth;
								up = height * _part.yMax - halfHeight;
								down = height * _part.yMin - halfHeight;
						}
				} else {
						// With a foot point, the origin lies footX right of the quad's left edge
						// and footY below its top edge, less any trimTop; down is a full frame
						// height below up. Example: untrimmed with full part, height 100 and footY
						// 80 give up 80 and down -20.
						if (trimmed) {
								left = trimLeft + width * _part.xMin - footX;
								right = trimLeft + width * _part.xMax - footX;
								up = footY - trimTop + height * (1f - _part.yMax);
								down = up - height;
						} else {
								left = width * _part.xMin - footX;
								right = width * _part.xMax - footX;
								up = footY + height * (1f - _part.yMax);
								down = up - height;
						}
				}
				mesh.vertices = new Vector3[]{
						new Vector3 (left,  down,_zOffset), // 左下
						new Vector3 (right, down,_zOffset), // 右下
						new Vector3 (right,   up,_zOffset), // 右上
						new Vector3 (left,    up,_zOffset)  // 左上
				};
				var x = transform.lossyScale.x*(left+right)/2;
				var y = transform.lossyScale.y*(up+down)/2;
				rectangle.Center = new Vector2 (x,y);
				mesh.RecalculateBounds ();
		}




		public float centerX {
				get {
						return (mesh.vertices [0].x + mesh.vertices [1].x) / 2;
				}
		}

		public float width {
				get {
						return mesh.vertices [1].x - mesh.vertices [0].x;
				}
		}

		public float height {
				get {
						return mesh.vertices [2].y - mesh.vertices [0].y;
				}
		}

		public float centerY {
				get {
						return (mesh.vertices [0].y + mesh.vertices [2].y) / 2;
				}
		}

		/// <summary>
		/// Coordinates arrive with a top-left origin and are flipped to Unity's bottom-left one, so
		/// y 0.2 with h 0.3 becomes 0.5. The unflipped rectangle is stored first so that Part and
		/// the mesh getter can replay it.
		/// </summary>
		public void SetUV (float x, float y, float w, float h, bool uvRotated = false)
		{

				hasUV = true;

				this._originalUV.Set (x, y, w, h);
				y = 1f - y - h;
		
				_uvRotated = uvRotated;
				// For a rotated region, the part's y range selects along u and its x range along
				// v, and the corners are assigned so the texture lies a quarter turn round on the
				// quad.
				if (uvRotated) {
			
						var left = x + w * _part.yMin;
						var right = x + w * _part.yMax;
						var up = y + h * (1f - _part.xMax);
						var down = y + h * (1f - _part.xMin);
			
						mesh.uv = new Vector2[]{
								new Vector2 (left, down),
								new Vector2 (left, up),
								new Vector2 (right, up),
								new Vector2 (right, down)
						};
				} else {
						var left = x + w * _part.xMin;
						var right = x + w * _part.xMax;
						var up = y + h * _part.yMin;
						var down = y + h * _part.yMax;
			
						mesh.uv = new Vector2[]{
								new Vector2 (left,  up),
								new Vector2 (right, up),
								new Vector2 (right, down),
								new Vector2 (left,  down)
						};
				}
		}

		public float zOffset {
				get {
						return this._zOffset;
				}

				// Rebuilds with the plain centered layout of the width-height SetSize, so trim or
				// foot offsets from the region overload are replaced.
				set {
						this._zOffset = value;
						this.SetSize (this._originalSize.x, this._originalSize.y);
				}
		}

		[SerializeField,HideInInspector]
		Rect _part = new Rect (0, 0, 1, 1);

		[SerializeField,HideInInspector]
		Vector2 _originalSize = new Vector2 (0, 0);

		[SerializeField,HideInInspector]
		Rect _originalUV = new Rect (0, 0, 1, 1);

		[SerializeField,HideInInspector]
		Color _color = Color.white;

		[SerializeField,HideInInspector]
		Vector2 _scaleFactor = Vector2.one;

		public Vector2 ScaleFactor {
				get {
						return _scaleFactor;
				}
				set {
						_scaleFactor = value;
						SetSize (this._originalSize.x, this._originalSize.y);
				}
		}

		public Color Color {
				get {
						return _color;
				}
				set {
						_color = value;
						mesh.colors = new Color[]{_color,_color,_color,_color};
				}
		}

		public Rect Part {
				get {
						return this._part;
				}
		
				set {
						// Utils.Intersects receives the value together with the unit rectangle
						// before the geometry is rebuilt; the UVs are replayed only when the mesh
						// already has a UV array.
						this._part = Utils.Intersects (value, new Rect (0, 0, 1, 1));
						this.SetSize (this._originalSize.x, this._originalSize.y);
						if (mesh.uv != null) {
								SetUV (
										this._originalUV.xMin, 
										this._originalUV.yMin, 
										this._originalUV.width, 
										this._originalUV.height,
										this._uvRotated
								);
						}
				}
		}

		public Mesh SharedMesh {
				get {
						return _mesh;
				}
		}

		[ContextMenu("UniqueMesh")]
		public void Exclusive ()
		{
				this._mesh = Instantiate (mesh) as Mesh;
				GetComponent<MeshFilter> ().mesh = this._mesh;
		}
	
		void Awake(){
			
		}
}
