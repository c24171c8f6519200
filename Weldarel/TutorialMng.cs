/*
 * Runs scripted tutorial chains for the current user. A chain id picks an ordered list of steps,
 * each pairing a scene name with a step name. That list is rebuilt into mTutChain, and its first
 * step is taken at once. MoveToNextTutorial moves the head step into mCurrentTut, but only when
 * the caller passes both the running chain id and that step's name. It refuses while mCurrentTut
 * is non-null, so that field must be set back to null before each later step. Whether a chain was
 * ever started is kept in PlayerPrefs, keyed by user name and chain id.
 */
using weldarel.model;
using System.Collections.Generic;
using UnityEngine;

public class TutorialMng
{ 
    public const int TUTORIAL_BEGINNER = 1;
    public const int TUTORIAL_LV_5 = 2;
    public const int TUTORIAL_LV_9 = 3;
    public const int TUTORIAL_TEST = 4;

    static TutorialMng instance;

    const string SCENE_HOME = "HomeScene";
    const string SCENE_WORLD_MAP = "WorldMapScene";
    const string SCENE_USE_ITEM = "ItemUseScene";
    const string SCENE_EQUIP = "EquipScene";
    const string SCENE_SORT_CARD = "SortHeroCard";
    const string SCENE_ACHIEVEMENT = "AchievementScene";

    private TutorialMng()
    { 
        mTutChain = null;
        mCurrentTut = null;
    }

    /// <summary>
    /// Built on the first call; every later call returns that same object.
    /// </summary>
    public static TutorialMng GetInstance()
    {
        if (instance == null)
            instance = new TutorialMng();
        return instance;
    }
    

    public List<TutInfo> mTutChain;
    public TutInfo mCurrentTut;
    /// <summary>
    /// -1 means no chain is running; it goes back to -1 when a chain's last step is taken.
    /// </summary>
    public int mCurrentTutChainId = -1;

    public void PlayTutorialChain(int tutId)
    {
        // The key is the user name, an underscore and the chain id, so user "abc" with chain 2
        // gives "abc_2". It is written before the id is checked, so an unknown id is also marked
        // as played.
        string playerCode = UserModel.getInstance().user_name + "_" + tutId;
        PlayerPrefs.SetInt(playerCode, 1);

        if (tutId == TUTORIAL_BEGINNER)
        {
            mTutChain = new List<TutInfo>();
            mTutChain.Add(new TutInfo(SCENE_HOME, "Tut1"));
            mTutChain.Add(new TutInfo(SCENE_WORLD_MAP, "Tut2"));
            mTutChain.Add(new TutInfo(SCENE_WORLD_MAP, "Tut3"));
            mTutChain.Add(new TutInfo(SCENE_WORLD_MAP, "Tut4"));
            mTutChain.Add(new TutInfo(SCENE_HOME, "Tut5"));
            mTutChain.Add(new TutInfo(SCENE_USE_ITEM, "Tut6"));
            mTutChain.Add(new TutInfo(SCENE_USE_ITEM, "Tut7"));
            mTutChain.Add(new TutInfo(SCENE_HOME, "Tut8"));
            mTutChain.Add(new TutInfo(SCENE_HOME, "Tut9"));
            mTutChain.Add(new TutInfo(SCENE_HOME, "Tut10"));
            mTutChain.Add(new TutInfo(SCENE_EQUIP, "Tut11"));
            mTutChain.Add(new TutInfo(SCENE_EQUIP, "Tut12"));
            mTutChain.Add(new TutInfo(SCENE_EQUIP, "Tut13"));
            mTutChain.Add(new TutInfo(SCENE_SORT_CARD, "Tut14"));
           mCurrentTutChainId = tutId;
            // If mCurrentTut is still set, this returns false and all fourteen steps stay queued.
            // Otherwise mCurrentTut becomes "Tut1" and thirteen steps remain.
            MoveToNextTutorial(tutId, mTutChain[0].mTutName);
            
        }
        else if (tutId == TUTORIAL_LV_5)
        {
            mTutChain = new List<TutInfo>();
            mTutChain.Add(new TutInfo(SCENE_HOME, "TutLv5_1"));
            mTutChain.Add(new TutInfo(SCENE_ACHIEVEMENT, "TutLv5_2"));
            mTutChain.Add(new TutInfo(SCENE_ACHIEVEMENT, "TutLv5_3"));
            mCurrentTutChainId = tutId;
            MoveToNextTutorial(tutId, mTutChain[0].mTutName);
        }
        else if (tutId == TUTORIAL_LV_9)
        {
            mTutChain = new List<TutInfo>();
            mTutChain.Add(new TutInfo(SCENE_HOME, "TutLv9_1"));
             mCurrentTutChainId = tutId;
            MoveToNextTutorial(tutId, mTutChain[0].mTutName);
        }
        else if (tutId == TUTORIAL_TEST)
        {
            mTutChain = new List<TutInfo>();
            mTutChain.Add(new TutInfo(SCENE_SORT_CARD, "Tut14"));
            mCurrentTutChainId = tutId;
            MoveToNextTutorial(tutId, mTutChain[0].mTutName);
        }
    }

    public bool MoveToNextTutorial(
        int tutChainId      = -1,
        string expectTutName     = "")
    {
        // Once the last step is taken the running id is -1, so a call that passes a chain's id
        // fails until a chain is started again.
        if (null == mTutChain || mTutChain.Count == 0 || null != mCurrentTut || tutChainId != mCurrentTutChainId)
            return false;

        TutInfo tut = mTutChain[0];
        if (tut.mTutName != expectTutName)
            return false;

        mCurrentTut = tut;
        // Always removes the head, so steps can only be taken in list order.
        mTutChain.RemoveAt(0);
        if (mTutChain.Count == 0)
        {
            mCurrentTutChainId = -1;
        }
        return true;
    }

    public bool HasPlayTutorialLv1()
    {
        // Reads the key written by PlayTutorialChain. It is true once the chain has been started,
        // even if it never finished, and false when the key is absent, since the default is 0.
        string playerCode = UserModel.getInstance().user_name + "_" + TUTORIAL_BEGINNER;
        int tutLv1 = PlayerPrefs.GetInt(playerCode, 0);
        return tutLv1 == 1;
    }

    public bool HasPlayTutorialLv5()
    {
        string playerCode = UserModel.getInstance().user_name + "_" + TUTORIAL_LV_5;
        int tutLv5 = PlayerPrefs.GetInt(playerCode, 0);
        return tutLv5 == 1;
    }

    public bool HasPlayTutorialLv9()
    {
        string playerCode = UserModel.getInstance().user_name + "_" + TUTORIAL_LV_9;
        int tutLv = PlayerPrefs.GetInt(playerCode, 0);
        return tutLv == 1;
    }
 
}
