/*
 * Holds shared compile-time constants: a purchase-loading timeout value and an icon count.
 */
using UnityEngine;

public static class Constant
{
	public const float purchaseLoadingTimeOut = 122f;
    public const int IconNum = 3;
}
