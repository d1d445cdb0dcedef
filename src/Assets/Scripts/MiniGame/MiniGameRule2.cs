/*
 * Mini-game rule that supplies four instruction lines and keeps every base-class hook empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameRule2 : MiniGameRule
{
	readonly string[]	itsInstruction = new string[]
	{
		"ゲーム（2）開始します。",
		"。",
		"。",
		"。",
	};

	protected override string[] GetInstruction() { return	itsInstruction; }
}
