/// <summary>
/// Main action kinds numbered 0 to 35 in declaration order, with none at zero; because the values
/// are implicit, inserting a member shifts the number of every member after it.
/// </summary>
public enum EMainActionType {
	none,
	OpenHome,
	OpenPlay,
	OpenShop,
	OpenSettings, //go to settings
	OpenPlayer,
	OpenTraining,
	OpenTournament,
	OpenChallenge,
	BackToPlayMenu,
	closeListsContainer,
	openList,
	openID,
	playLevel,
	BackFromLevel,
	DefenseOfenseSwap,
	BuyShopItem,
	BackFromElimination,
	OpenElimination,
	ResetElimination,
	DisplayMessage,
	UnlockWithWater,
	openShopGroup,
	openBallMenu,
	selectBall,
	RunMethod,
	ClosePlayer,
	OpenFree,
	OpenInfo,
	menuPlayerSexSwap,
	menuPlayerNationSwap,
    OpenShopCategory,
    OpenPopUp,
    ClosePopUp,
    showAchievements,
    ButtonBack
}
