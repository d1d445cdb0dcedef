/*
 * Mini-game rule that supplies four instruction lines and keeps every base-class hook empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGameRule3 : MiniGameRule
{
	readonly string[]	itsInstruction = new string[]
	{
		"ゲーム（3）開始します。",
		"。",
		"。",
		"。",
	};

	protected override string[] GetInstruction() { return	itsInstruction; }
}
