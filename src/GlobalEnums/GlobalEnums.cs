/*
 * Declares the game's shared enums for difficulty, home panels and layers, and the button
 * identifiers for the home, game, photo and Facebook screens. It also covers sounds, music,
 * vertical positions and achievements. Every member here takes an implicit value counting up from
 * 0 in declaration order, so inserting or reordering members changes the integer behind every
 * later member.
 */
using UnityEngine;

namespace GlobalEnums{
	public enum enumDifficulty
	{
		Easy,
		Normal,
		Hard,
	}
	
	
	//Home layer enumaration
	public enum enumHomePanelToDisplay{
		Home,
		LevelSelection,
		Quit,
		Settings,
		GameCenter,
		SettingsConfirmReset
	}
	public enum enumHomeLayer{
		None,
		Main,
		LevelSelector,
	}
	//Home UIView Enumeration
	public enum enumHomeButtonType
	{
	    /// <summary>
	    /// None is 0, so it is the value of any enumHomeButtonType field that has not been set.
	    /// </summary>
	    None,
	    Play,
	    MoreGames,
	    Facebook,
	    GameCenter,
	    MMUSIANews,
	    QuitYes,
	    QuitNo,
		BackHome,
		Settings,
		SoundSwitch,
		MusicSwitch,
		CloseSettings,
		NextLevels,
		PreviousLevels,
		ShareButton,
		GameCenterServices,
		Newsletter,
		GameCenterAchievements,
		GameCenterLeaderBoards,
		GameCenterSignOut,
		BackHomeFromLevels,
		GlowSwitch,
		ClearProgression,
		SettingsConfirmResetYES,
		SettingsConfirmResetNO,
		privacypolicy,
		GameCenterSignIn,
	}
	
	//Game Production
	public enum enumGameButtonType{
		None,
		GoodJobRetry,
		GoodJobNext,
		GoodJobMenu,
		Pause,
		Hint,
		Resume,
		BackToLevels,
		BackToHome,
		OtherGames,
		UseHintYes,
		UseHintNo,
		SoundSwitch,
		MusicSwitch,
		GetUnlimitedHints,
		PromoOSX
	}
	
	//Game Sound Enumeration
	public enum enumSound{
		flash,
		button,
		star1,
		star2,
		star3,
		glass,
		buttonbad,
		newLevel
	}
	
	//Game Music Enumeration
	public enum enumMusic{
		homeBGM,
		inGameBGM,
		endMelody
	}
	
	//Game Vertical Position
	public enum enumVerticalPosition{
		top,
		middle,
		bottom
	}
	
	//Photo Button
	public enum enumPhotoButtonType{
		Photo,
		Delete,
		Back,
		Reverse,
		Previous,
		Next
	}
	
	//Game Center Achievement Enumeration
	public enum enumAchievement{
		FacebookButton,
		MoreGamesButton,
		ShareButton,
		TutorialCompleted,
		/// <summary>
		/// The ReachedLevel and StarsCollected members each come in Easy, Normal, Hard order, the
		/// same order as enumDifficulty.
		/// </summary>
		ReachedLevelEasy,
		ReachedLevelNormal,
		ReachedLevelHard,
		StarsCollectedEasy,
		StarsCollectedNormal,
		StarsCollectedHard
	}
	
	
	/***
	 * Facebook
	 **/
	
	//Facebook Panel 
	public enum enumFacebookPanel{
		None,
		Login,
		Error,
		AskPermission,
		Sending,
		Sent,
		Scores
	}
	
	//Facebook Button
	public enum enumFacebookButtonType{
		None,
		Cancel,
		Close,
		Login,
		CloseExecuteAction,
		ShareScore,
		InviteFriends,
		Scores
	}
}
