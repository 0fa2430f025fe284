/*
 * Holds the store product identifiers as string constants, grouped as power items, arrow packs,
 * score multipliers, one utility item and an ads removal entry. The class has no other members or
 * behaviour. Because they are const, each value is copied into the code that reads it at compile
 * time, so any change must be rebuilt together with those users.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseHandler: MonoBehaviour
{
	public const string KEY_STORE_POWER_INAPPURCHASE = "com.pellario.archeryhunt.inappurchase";
	public const string KEY_STORE_POWER_STARTERPACK = "com.pellario.archeryhunt.starterpack";

	/// <summary>
	/// Seven arrow pack identifiers, sized from one up to twenty-five arrows.
	/// </summary>
	public const string KEY_STORE_ARROW_ONEARROWPACK = "com.pellario.archeryhunt.onearrowpack";
	public const string KEY_STORE_ARROW_THREEARROWPACK = "com.pellario.archeryhunt.threearrowpack";
	public const string KEY_STORE_ARROW_FIVEARROWPACK = "com.pellario.archeryhunt.fivearrowpack";
	public const string KEY_STORE_ARROW_TENARROWPACK = "com.pellario.archeryhunt.tenarrowpack";
	public const string KEY_STORE_ARROW_FIFTEENARROWPACK = "com.pellario.archeryhunt.fifteenarrowpack";
	public const string KEY_STORE_ARROW_TWENTYARROWPACK = "com.pellario.archeryhunt.twentyarrowpack";
	public const string KEY_STORE_ARROW_TWENTYFIVEARROWPACK = "com.pellario.archeryhunt.twentyfivearrowpack";

	/// <summary>
	/// Score multiplier identifiers from one to five times.
	/// </summary>
	public const string KEY_STORE_SCOREMULTIPLIER_ONEX = "com.pellario.archeryhunt.onex";
	public const string KEY_STORE_SCOREMULTIPLIER_TWOX = "com.pellario.archeryhunt.twox";
	public const string KEY_STORE_SCOREMULTIPLIER_THREEX = "com.pellario.archeryhunt.threex";
	public const string KEY_STORE_SCOREMULTIPLIER_FOURX = "com.pellario.archeryhunt.fourx";
	public const string KEY_STORE_SCOREMULTIPLIER_FIVEX = "com.pellario.archeryhunt.fivex";
	public const string KEY_STORE_UTILITY_ACCURACYMAKER = "com.pellario.archeryhunt.accuracymaker";
	
	public const string KEY_STORE_POWER_BOARDFREEZER = "com.pellario.archeryhunt.boardfreezer";
	public const string KEY_STORE_POWER_GHOSTARROWS = "com.pellario.archeryhunt.ghostarrows";

	public const string KEY_REMOVEADS_PRODUCT_ID_ANDRIOD = "com.pellario.archeryhunt.removeads";
}
