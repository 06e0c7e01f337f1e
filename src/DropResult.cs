/*
 * Carries one drop outcome: a result type, an item id defaulting to 0, and an amount defaulting to
 * 1.
 */
using UnityEngine; using System.Collections;

public struct DropResult {
	public DROP_RESULT_TYPE type;
	public int itemId;
	public int amt;

	public DropResult( DROP_RESULT_TYPE pType, int pItemId = 0, int pAmt = 1 ) {
		type = pType;
		itemId = pItemId;
		amt = pAmt;
	}
}
