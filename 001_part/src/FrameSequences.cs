/*
 * A serialized asset of named frame sequences, each an array of texture regions plus a foot point
 * and a flag for using it. Callers reach a sequence by name through the string indexer or IndexOf,
 * or by position through the integer indexer. For a null list or an out-of-range index, the
 * integer indexer logs a diagnostic naming this asset before it reads the array.
 */
using UnityEngine;

public class FrameSequences : ScriptableObject
{
	[System.Serializable]
	public class Sequence
	{
		[SerializeField]
		string _name=string.Empty;
		[SerializeField]
		public float footX;
		[SerializeField]
		public float footY;
		[SerializeField]
		public bool useFoot;
		[SerializeField]
		TextureRegion[] frames = new TextureRegion[0];
		public int frameCount {
			get {
				return frames.Length;
			}
		}

		public string name {
			get {
				return _name;
			}
			set {
				_name = value;
			}
		}

		public TextureRegion this [int index] {
				get {
						return frames [index];
				}
	
		}

	}

	[SerializeField]
	Sequence[] _sequenceList = new Sequence[0];
	[SerializeField]
	public int defaultSequenceIndex=0;

	/// <summary>
	/// Linear scan by name: with duplicate names the first match wins, and no match gives null.
	/// </summary>
	public Sequence this[string key]{
		get {
			for(int i = 0; i < _sequenceList.Length;i++){
				if(_sequenceList[i].name==key){
					return _sequenceList[i];
				}
			}
			return null;
		}
	}

	public bool isEmpty {
		get {
			return count == 0;
		}
	}

	/// <summary>
	/// Determines the index of specified animation.
	/// </summary>
	/// <returns>The index.</returns>
	/// <param name="key">Key.</param>
	public int IndexOf(string key){
		for(int i = 0; i < _sequenceList.Length;i++){
			if(_sequenceList[i].name==key){
				return i;
			}
		}
		return -1;
	}

	public Sequence this [int index] {
		get {
			if(this._sequenceList==null){
				Debug.LogError("Sequence NULL" );
			}else if(index>=this._sequenceList.Length){
				Debug.LogError("lengthError:"+index+":"+this._sequenceList.Length+" name:"+name);
			}else if(index<0){

				Debug.LogError("lengthError1:"+index+":"+this._sequenceList.Length+" name:"+name);
			}
			return this._sequenceList [index];
		}
	}

	public int count {
		get {
			return _sequenceList.Length;
		}
	}
}
