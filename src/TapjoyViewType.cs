//! @brief Kinds of views that can be shown from Tapjoy
public enum TapjoyViewType
{
	//! Tapjoy Offerwall
	OFFERWALL,
	//! Full screen ad
	FULL_SCREEN_AD,
	//! Daily reward ad
	DAILY_REWARD_AD,
	//! Video ad
	VIDEO_AD,
}
