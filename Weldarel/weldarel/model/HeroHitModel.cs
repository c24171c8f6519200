/*
 * Holds the result of one hit on the hero at posHero: hit type, effect type, health change, health
 * left, effect time and stamina, next to integer codes for hit kinds and effects.
 */
namespace weldarel.model {
public class HeroHitModel {
	public static int HIT_NORMAL = 0;
	public static int HIT_MISS = 1;
	public static int HIT_CRITICAL = 2;
	
	public static int EFF_NORMAL = 0;
	public static int EFF_STUN = 1;
	public static int EFF_SLEEP = 2;
	public static int EFF_ICE = 3;
	public static int EFF_ATTACK = 4;
	public static int EFF_DEFENSE = 5;
	
	public int posHero;
	public int typeHit;
	public int effHealth;
	public int currentHealth;
	public int typeEffect;
	public int timeEffect;
	public int stamina;
}
}
