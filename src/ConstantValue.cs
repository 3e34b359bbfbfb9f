/*
 * Shared tuning numbers: pickup amounts for coin, power and heart, item lifetime in seconds, item
 * launch impulses and a scene-load delay.
 */
using UnityEngine;

public class ConstantValue {

	public static readonly int VALUE_ADD_COIN = 10;
	public static readonly int VALUE_ADD_POWER = 10;
	public static readonly int VALUE_ADD_HEART = 15;

	public static readonly float TIME_AUTO_DELETE_ITEM = 5f;
	/// <summary>
	/// Both impulses lift by 5 and differ only in x sign.
	/// </summary>
	public static readonly Vector2 FORCE_ITEM_LEFT = new Vector2(-1,5);
	public static readonly Vector2 FORCE_ITEM_RIGHT = new Vector2(1,5);

	public static readonly float TIME_LOAD_SCENE = 0.7f;
}
