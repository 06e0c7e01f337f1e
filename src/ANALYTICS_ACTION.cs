/// <summary>
/// The analytics action values that the game names.
/// </summary>
public enum ANALYTICS_ACTION
{
	GetOrgan,
	GetItem,
	SeeBoss,
	KillBoss,
	GameLaunch,
	GetPotion,
	PlayerDeath,
	BestiaryScreen,
	EnterInventory,
	DeleteYes,
	DeleteNo,
	RunForfeit,
	ItemScreen,
	EnterControlOptions,
	EnterGraphicsOptions,
	AcceptPrivacy,
	RunQuit,
	NewGame,
	ContinueGame,
	DeleteClicked,
	GameQuit,
	StatScreen,
	TutorialScreen,
	UnlockScreen,
	WhatsNew,
	WinInsanity,
	RunBegin,
	EnterWorld
}
