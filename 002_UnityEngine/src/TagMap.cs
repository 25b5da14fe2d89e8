/*
 * Tag name constants, so tag strings are typed in one place.
 */
using UnityEngine;

public class TagMap {
	public const string untagged = "Untagged";

	/// <summary>
	/// 綠色的小人
	/// </summary>
	public const string noBlood = "no-blood";
}
