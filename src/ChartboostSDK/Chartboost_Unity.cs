using System;
using UnityEngine;
namespace ChartboostSDK {
	/// <summary>
	/// Enum used to set the level type for cbPostScore method.
	/// </summary>
	public enum CBLevelType {
		/// <summary>
		/// Numbering starts at 1, so default(CBLevelType), which is 0, matches no named member.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	}
	/// <summary>
	/// Enum used to set the behavior of the Chartboost iOS SDK with
	/// respect to the status bar. Applies to iOS only.
	/// </summary>
	public enum CBStatusBarBehavior {
		/// <summary>
		/// Ignore is 0, the default for an unset field.
		/// </summary>
		Ignore,
		RespectButtons,
		Respect
	}
	/// <summary>
	/// Enum used in didFailToOpenLocation to indicate why the action
	/// failed.
	/// </summary>
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
