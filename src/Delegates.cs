/*
 * Callback signatures for video rewards, ad availability by type and size, and readiness.
 */
using Tapdaq;
public delegate void RewardUserDelegate(TDVideoReward ad);
public delegate void AdAvailableDelegate(AdTypes ad, AdSizes size);
public delegate void TapdaqReadyDelegate();
