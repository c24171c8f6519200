/*
 * Pairs a scene name with a tutorial name, both set by the constructor.
 */
using UnityEngine;

public class TutInfo
{
	public string mSceneName;
	public string mTutName;

	public TutInfo(string sceneName, string tutName) {
		mSceneName = sceneName;
		mTutName = tutName;
	}
}
