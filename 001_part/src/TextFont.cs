/*
 * A glyph atlas asset. Characters are serialized as one string with a parallel array of pixel
 * rectangles, and Apply and OnEnable build a dictionary from them for lookups, since Unity does
 * not serialize a Dictionary field. GetCharInfo pairs each glyph's rectangle as a fraction of the
 * texture with its pixel size, and the static GetWidth sums those sizes into a line width.
 */
using UnityEngine;
using System.Collections.Generic;

public struct CharInfo{
	public readonly Rect uv;
	public readonly Vector2 size;
	public readonly char character;
	public CharInfo(char c,Rect uv,Vector2 size){
		this.character = c;
		this.uv = uv;
		this.size = size;
	}
}

public class TextFont : ScriptableObject {
	[SerializeField]
	Material[] _materials;


	[SerializeField]
	Dictionary<char,Rect> _dic;
	[SerializeField]
	int _textureWidth;
	[SerializeField]
	int _textureHeight;
	[SerializeField]
	string _keys=string.Empty;
	[SerializeField]
	Rect[] _values=new Rect[0];


	public void Apply(char[] keys,Rect[] values,Material[] materials,int texWidth,int texHeight){
		this._keys = new string(keys);
		this._values = values;
		this._materials  = materials;
		_textureWidth = texWidth;
		_textureHeight = texHeight;
		InitDictionary();
	}

	/// <summary>
	/// Pairs keys and values by index, so _values needs at least as many entries as _keys, and a
	/// character that appears twice makes Add throw.
	/// </summary>
	private void InitDictionary(){
		_dic = new Dictionary<char, Rect> ();
		for(int i = 0;i < _keys.Length;i++){
			_dic.Add(_keys[i],_values[i]);
		}
	}

	public Dictionary<char,Rect> dic{
		get{
			if(_dic==null){
				InitDictionary();
								
			}
			return _dic;
		}
	}

	public int textureWidth {
		get {
			return _textureWidth;
		}
	}

	public int textureHeight {
		get {
			return _textureHeight;
		}
	}

	public string keys {
		get {
			return _keys;
		}
	}

	/// <summary>
	/// Contains and GetSize read _dic directly and rely on OnEnable or Apply having built it.
	/// </summary>
	public bool Contains (char key)
	{
		return _dic.ContainsKey (key);
	}

	public Vector2 GetSize (char key)
	{
		// A missing character gets zero size.
		Rect v;
		_dic.TryGetValue (key, out v);
		return new Vector2 (v.width, v.height);
	}

	public CharInfo GetCharInfo(char key){
		return new CharInfo(key,GetRatioFrame(key),GetSize(key));
	}

	public CharInfo[] GetCharInfos(string keys){
		var chars = new CharInfo[keys.Length];
		for(int i = 0; i < chars.Length; i++){
			chars[i] = GetCharInfo(keys[i]);
		}
		return chars;
	}


	/// <summary>
	/// Converts pixels to texture fractions: rect (64, 32, 16, 16) on a 256x128 texture gives
	/// (0.25, 0.25, 0.0625, 0.125). A missing character logs an error and gets a fixed 0.1 by 0.1
	/// rectangle at the origin.
	/// </summary>
	public Rect GetRatioFrame (char key)
	{
		if (_dic.ContainsKey (key)) {
			var rect = _dic [key];
			return new Rect(
				rect.x/_textureWidth,
				rect.y/_textureHeight,
				rect.width/_textureWidth,
				rect.height/_textureHeight);
		} else {
			Debug.LogError("key: "+key);
			return new Rect(0,0,0.1f,0.1f);
		}
	}

	public Material[] materials {
		get {
			return _materials;
		}
	}

	public Shader[] avaliableShaders {
		get {
			var shaders = new Shader[materials.Length];
			for (int i = 0; i < materials.Length; i++) {
				shaders [i] = materials [i].shader;
			}
			return shaders;
		}
	}

	/// <summary>
	/// Returns the first material whose shader matches, or -1.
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

	void OnEnable ()
	{
		InitDictionary();
	}

	public static float GetWidth(CharInfo[] chars){
		float width = 0;
		for(int i = 0;i < chars.Length;i++){
			width+=chars[i].size.x;
		}
		return width;
	}
}
