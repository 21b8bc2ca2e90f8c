using UnityEngine;

/// <summary>
/// Hands the route (0 opening, 1 end of a cycle, 2 chosen in EndingSelect) and the story number to
/// the Ending scene. Persists across scenes.
/// </summary>
public class RootControl : MonoBehaviour {

	private int rootType;
	private int storyType;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}

	public void setRootType(int type){
		rootType = type;
	}
	public void setStoryType(int type){
		storyType = type;
	}
	public int getRootType(){
		return rootType;
	}
	public int getStoryType(){
		return storyType;
	}

}
