/*
 * Base for scene controllers that handles shared per-frame work. About once a second it shows a
 * marquee message, unless one is already a child of the UI Root. It also counts down the user's
 * strength timer, treats Escape as a back button over UserModel.listScene, and adds any pending
 * tutorial prefab whose scene matches the loaded one.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.util;

public class BaseSceneController : ADownload
{

	const float INTERVAL_CHECK = 1f; 
	private float timeCheck;
	const string SCENE_SORT_CARD = "SortHeroCard";

	// Use this for initialization
	void Start ()
	{		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		showChienBao();
	}

	void CheckTutorial()
	{
		if (TutorialMng.GetInstance().mCurrentTut != null)
		{
			string scene = Application.loadedLevelName;
			TutInfo tut = TutorialMng.GetInstance().mCurrentTut;
			if (scene.Equals(tut.mSceneName))
			{
				// add object tut
				GameObject uiRoot = GameObject.Find("UI Root");
				if (uiRoot == null)
				{
					return;
				}
				string prefab = "Prefabs/NGUI/Tutorial/" + tut.mTutName;
				Debug.Log("--- Add tut: " + prefab);
				Object asset = Resources.Load(prefab, typeof(Object));
				NGUITools.AddChild(uiRoot, (GameObject)asset);

				// Clearing the pending tutorial stops later frames from adding the same prefab
				// again.
				TutorialMng.GetInstance().mCurrentTut = null;
			}
		}
	}

	void Update ()
	{
		string sceneName = Application.loadedLevelName;
		if (sceneName != SCENE_SORT_CARD)
		{
			float currentTime = Time.time;
			if (currentTime - this.timeCheck > INTERVAL_CHECK)
			{
				timeCheck = currentTime;
	
				// An existing marquee blocks a new one, but timeCheck has already been reset, so
				// the next attempt waits another second.
				if (HasMarqueeObjectOnScene())
				{
					return;
				}
		
				MarqueeMessageRunning msg = MarqueeManager.GetInstance().GetRunningMessage();
				if (msg != null)
				{
					// A running message resumes at its saved x position; otherwise the next queued
					// message, if any, starts.
					this.ShowSlideMessage(msg.mMessage, msg.mXText);
				}
				else
				{
					string running = MarqueeManager.GetInstance().GetMessage();
					if (running != null)
					{
						this.ShowSlideMessage(running);
					}
				}
			}
		}


		if (UserModel.getInstance().countDownStrength > 0) {
			// The elapsed time is subtracted and the reference time reset to now, so each pass
			// counts only the time since the previous pass.
			if(Util.calculatingTimePass(UserModel.getInstance().lastTimeStrength) > 0) {
				int timePass = Util.calculatingTimePass(UserModel.getInstance().lastTimeStrength);
				UserModel.getInstance().countDownStrength -= timePass;
				UserModel.getInstance().lastTimeStrength = System.DateTime.Now;
			}
		}
		// Escape on HomeScene loads the login scene and empties the back stack. With an empty
		// stack, Escape quits. Otherwise it loads and pops the last stored scene, unless
		// Util.ignoreBackScene excludes the current scene or that stored scene.
		if(sceneName.Equals("HomeScene") && Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("LoginScene");
			//clear array back screen when load login
			UserModel.getInstance().listScene.Clear();
		}
		else if(UserModel.getInstance().listScene.Count == 0) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}
		else
			if(Input.GetKeyDown(KeyCode.Escape) && !Util.ignoreBackScene(sceneName)) {
				string backScene = UserModel.getInstance().listScene[UserModel.getInstance().listScene.Count - 1];
				if(!Util.ignoreBackScene(backScene)) {
					Application.LoadLevel(backScene);
					UserModel.getInstance().listScene.RemoveAt(UserModel.getInstance().listScene.Count - 1);
				}
			
			}
		CheckTutorial();
	}

	private bool HasMarqueeObjectOnScene()
	{
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null)
		{
			return false;
		}
		foreach(Transform child in uiRoot.transform)
		{
			if (child.name.Contains("MarqueeMessage"))
			{
				return true;
			}
		}
		return false;
	}


	private void ShowSlideMessage(string msg)
	{
		// float.MaxValue is passed as the x value when no saved position exists.
		ShowSlideMessage(msg, float.MaxValue);
	}

	private void ShowSlideMessage(string msg, float xText)
	{
		Object asset = Resources.Load("Prefabs/NGUI/MarqueeMessage", typeof(Object));
		GameObject uiRoot = GameObject.Find("UI Root");
		if (uiRoot == null)
		{
			return;
		}
		GameObject o = NGUITools.AddChild(uiRoot, (GameObject)asset);
		MarqueeMessageScript mScript = o.GetComponent<MarqueeMessageScript>();
		mScript.SetText(msg, xText);
	}
}
