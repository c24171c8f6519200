/*
 * Drives one battle card's display. initHero takes health and anger from a HeroModel, fills the
 * card's sprites and sets the stamina bar; setHealth and setStamina then update the bars as the
 * replay runs. Status effects are kept as EffectTurn entries, each pairing a type with a spawned
 * child object, and addEffect, removeEffect and setHealth keep that list in step with the scene.
 * Once health reaches zero, the card plays Death and ignores further effects and stamina changes.
 */
using UnityEngine;
using System.Collections.Generic;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;

/// <summary>
/// Links a tracked effect type to the object that removeEffect destroys.
/// </summary>
public class EffectTurn
{
    public GameObject mObject;
    public int type;
}

[ExecuteInEditMode()]
public class CardHero : MonoBehaviour
{
    public Sprite[] listClass;
    public Sprite[] listBgr;
    
    /// <summary>
    /// The card's starting health; setHealth divides by it to fill the bar.
    /// </summary>
    private int maxHealth;
    private int currentHealth;
    private int currentStamina;
    
    public HeroModel mHero;
    
    private List<EffectTurn> listEffect = new List<EffectTurn>();
    
    public GameObject effectNo;
    
    public ProgressHealth proHealth;
    public ProgressHealth proStamina;
    
    /// <summary>
    /// Fixed stamina scale: anger 50 fills half the bar, and 100 or more shows effectNo.
    /// </summary>
    private int maxStamina = 100;
    
    /// <summary>
    /// Types 1 to 4 are all stored under this single type, so a card holds at most one stun-type
    /// entry.
    /// </summary>
    private int EFF_STUN = 1;
    
    public bool isDead()
    {
        // A card counts as dead at zero health or below it, as setHealth and addEffect treat it.
        return currentHealth <= 0 ? true : false;
    }
    
    /// <summary>
    /// Sprites are picked by sortingOrder within the "CardBattle" layer: 1 is the portrait, 5 the
    /// class icon and -10 the background. The last two are indexed by the 1-based heroType, so
    /// heroType 1 uses index 0.
    /// </summary>
    public void initHero(HeroModel mHero)
    {
        this.mHero = mHero;
        
        maxHealth = mHero.health;
        currentHealth = mHero.health;
        currentStamina = mHero.anger;
        
        float per = (float)currentStamina/(float)maxStamina;
        proStamina.setPercentHP(per, 0); 
        
        SpriteRenderer[] mListSprites = GetComponentsInChildren<SpriteRenderer>();
        
        for (int i = 0; i < mListSprites.Length; i ++)
        {
            if (mListSprites[i].sortingLayerName == "CardBattle")
            {
                if (mListSprites[i].sortingOrder == 1)
                {
                    mListSprites[i].sprite = Util.createSpriteHeroCard(mHero.heroId);
                }
                if (mListSprites[i].sortingOrder == 5)
                {
                    mListSprites[i].sprite = listClass[mHero.heroType - 1];
                }
                if (mListSprites[i].sortingOrder == -10)
                {
                    mListSprites[i].sprite = listBgr[mHero.heroType - 1];
                }
            }
        }
    }
    
    /// <summary>
    /// Returns the first entry of the given type, or null.
    /// </summary>
    public EffectTurn getEffect(int type)
    {
        for (int i = 0; i < listEffect.Count; i ++)
        {
            if (type == listEffect[i].type)
            {
                return listEffect[i];
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Spawns the named effect on the card. Types 1 to 4 collapse to stun: the first one also adds
    /// a BlockTurn marker and tracks that marker instead of the named effect. Types 5 to 8 replace
    /// any existing entry of the same type, so addEffect(5) twice leaves one tracked object.
    /// </summary>
    public void addEffect(int type, int time)
    {
        if (currentHealth <= 0)
        {
            return;
        }
        
        string[] listEffectName = {string.Empty, "Stun", "Sleep", "Ice", "Rope", "Attack", "Defense", "Attack_Des", "Defense_Des"};
        
        // Types of 9 or more spawn and track nothing; type 0 maps to an empty effect name.
        if (type < listEffectName.Length)
        {
            string effectName = listEffectName[type];
            
            UnityEngine.Object cardPre = Resources.Load("Prefabs/Unity/Effect/" + effectName, typeof(UnityEngine.Object));
        
            GameObject mObject =  Instantiate(cardPre, transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
            mObject.transform.parent = transform;
            mObject.transform.localScale = new Vector3(1, 1);

            if (type < 5)
            {
                type = EFF_STUN;
            }
            
            if (getEffect(type) == null)
            {
                if (type == EFF_STUN)
                {
                    cardPre = Resources.Load("Prefabs/Unity/Effect/BlockTurn", typeof(UnityEngine.Object));
        
                    mObject =  Instantiate(cardPre, transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
                    mObject.transform.parent = transform;
                    mObject.transform.localScale = new Vector3(1, 1);
                }
                
                EffectTurn mEffect = new EffectTurn();
                mEffect.mObject = mObject;
                mEffect.type = type;
            
                listEffect.Add(mEffect);
            }else if (type >= 5 && type <= 8)
            {
                removeEffect(type);
                
                EffectTurn mEffect = new EffectTurn();
                mEffect.mObject = mObject;
                mEffect.type = type;
            
                listEffect.Add(mEffect);
            }
        }
    }

    /// <summary>
    /// The bar shows the new health over maxHealth, for example 30 of 120 is 0.25. At zero or below
    /// it removes the stun entry, plays Death and destroys every tracked effect object.
    /// </summary>
    public void setHealth(int currentHealth)
    {
        if (this.currentHealth < 0)
        {
            return;
        }
        
        this.currentHealth = currentHealth;
        float per = (float)currentHealth/(float)maxHealth;
        proHealth.setPercentHP(per, 0); 
        
        if (currentHealth <= 0)
        {
            removeEffect(EFF_STUN);
            
            Animator mAnimator = GetComponent<Animator>();
            mAnimator.Play("Death");
            
            for (int i = 0; i < listEffect.Count; i ++)
            {
                Destroy(listEffect[i].mObject);
            }
        } 
    }
    
    /// <summary>
    /// Values equal to the current one are skipped.
    /// </summary>
    public void setStamina(int currentStamina)
    {
        if (currentHealth <= 0 || currentStamina == this.currentStamina)
        {
            return;
        }
        
        this.currentStamina = currentStamina;
        float per = (float)currentStamina/(float)maxStamina;
        proStamina.setPercentHP(per,0);
    
        if (currentStamina >= 100)
        {
            effectNo.SetActive(true);
        }else 
        {
            effectNo.SetActive(false);
        }
    }
    
    // Use this for initialization
    void Start ()
    {
    }
    
    /// <summary>
    /// Scales a rectangle by screen height over 1136; a 568 pixel high screen halves every field.
    /// </summary>
    private Rect ResizeGUI(Rect _rect)
    {
        float FilScreenWidth = Screen.height / 1136f;
        float rectWidth = FilScreenWidth * _rect.width;
        float rectHeight = FilScreenWidth * _rect.height;
        float rectX = _rect.x * FilScreenWidth;
        float rectY = _rect.y * FilScreenWidth;
        return new Rect(rectX, rectY, rectWidth, rectHeight);
    }
    
    public void removeEffect(int type)
    {
        EffectTurn mEffect = getEffect(type);
        if (mEffect != null)
        {
            listEffect.Remove(mEffect);
            Destroy(mEffect.mObject);
        }
    }
}
