/*
 * Declares the enums behind button, license, dialog, ad, achievement, quest and leaderboard
 * options, plus several result and status code sets. Most of these enums give each member an
 * explicit integer, so a number can be cast straight to a member and back. Where no values are
 * given, members count up from 0 in declaration order, so reordering them changes their numbers.
 */
using UnityEngine;
using System;


[Serializable]
public enum AN_PlusBtnSize{
	SIZE_SMALL    = 0,
	SIZE_MEDIUM   = 1,
	SIZE_TALL     = 2,
	SIZE_STANDARD = 3
}

[Serializable]
public enum AN_PlusBtnAnnotation{
	ANNOTATION_NONE   = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2
}



/// <summary>
/// No explicit values here: RESULT_LICENSED is 0 and ERROR_UNKNOWN is 9, so inserting or moving a
/// member shifts every number after it.
/// </summary>
[Serializable]
public enum AN_LicenseRequestResult{
    RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN
}

/// <summary>
/// Zero-based: JANUARY is 0 and DECEMBER is 11, so a 1-based month number needs one subtracted
/// before casting.
/// </summary>
[Serializable]
public enum AndroidMonth{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}


public enum AN_CameraCaptureType{
	Thumbnail      = 0,
	FullSizePhoto  = 1
}

[Serializable]
public enum GPConnectionState{
    STATE_UNCONFIGURED      = 0,
    STATE_DISCONNECTED      = 1,
    STATE_CONNECTING        = 2,
    STATE_CONNECTED         = 3
}

[Serializable]
public enum GPLogLevel{
	VERBOSE					= 0,
	INFO					= 1,
	WARNING					= 2,
	ERROR					= 3
}



[Serializable]
public enum GP_AppStateStatusCodes{
	STATUS_OK                                  = 0,
	STATUS_INTERNAL_ERROR                      = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED           = 2,
	STATUS_NETWORK_ERROR_STALE_DATA            = 3,
	STATUS_NETWORK_ERROR_NO_DATA               = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED    = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED      = 6,
	STATUS_DEVELOPER_ERROR                     = 7,
	/// <summary>
	/// The codes skip from 7 to 14, and the last four, 0x7D0 to 0x7D3, form a separate block;
	/// casting any other integer gives an unnamed value.
	/// </summary>
	STATUS_INTERRUPTED                         = 14,
	STATUS_TIMEOUT                             = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION           = 0x7D0,
	STATUS_WRITE_SIZE_EXCEEDED                 = 0x7D1,
	STATUS_STATE_KEY_NOT_FOUND                 = 0x7D2,
	STATUS_STATE_KEY_LIMIT_EXCEEDED            = 0x7D3
}


/// <summary>
/// RESULT_OK, RESULT_CANCELED and RESULT_FIRST_USER share -1, 0 and 1 with
/// AdroidActivityResultCodes; the remaining codes start at 10001.
/// </summary>
[Serializable]
public enum GP_GamesActivityResultCodes{
    RESULT_OK                       = -1,
    RESULT_CANCELED                 = 0,
    RESULT_FIRST_USER               = 1,
    RESULT_RECONNECT_REQUIRED       = 10001,
    RESULT_SIGN_IN_FAILED           = 10002,
    RESULT_LICENSE_FAILED           = 10003,
    RESULT_APP_MISCONFIGURED        = 10004,
    RESULT_LEFT_ROOM                = 10005,
    RESULT_NETWORK_FAILURE          = 10006,
    RESULT_SEND_REQUEST_FAILED      = 10007,
    RESULT_INVALID_ROOM             = 10008
}



[Serializable]
public enum GPAchievementType{
    TYPE_STANDARD      = 0,
    TYPE_INCREMENTAL   = 1
}

[Serializable]
public enum GPAchievementState{
    STATE_UNLOCKED   = 0,
    STATE_REVEALED   = 1,
    STATE_HIDDEN     = 2
}

/// <summary>
/// Starts at 1, so the default 0 of an unassigned field matches no member.
/// </summary>
[Serializable]
public enum GP_QuestState{
    STATE_UPCOMING  = 1,
    STATE_OPEN      = 2,
    STATE_ACCEPTED  = 3,
    STATE_COMPLETED = 4,
    STATE_EXPIRED   = 5,
    STATE_FAILED    = 6
}

[Serializable]
public enum GP_QuestSortOrder{
    SORT_ORDER_RECENTLY_UPDATED_FIRST   = 0,
    SORT_ORDER_ENDING_SOON_FIRST        = 1
}

[Serializable]
public enum GP_InvitationType{
    INVITATION_TYPE_REAL_TIME   = 0,
    INVITATION_TYPE_TURN_BASED  = 1
}

/// <summary>
/// Also starts at 1; 0 names no request type.
/// </summary>
[Serializable]
public enum GPGameRequestType{
    TYPE_GIFT   = 1,
    TYPE_WISH   = 2
}


/// <summary>
/// Declared longest span first but numbered the other way, TODAY 0, WEEK 1, ALL_TIME 2, so sorting
/// by value runs from shortest span to longest.
/// </summary>
[Serializable]
public enum GPBoardTimeSpan{
    ALL_TIME    = 2,
    WEEK        = 1,
    TODAY       = 0
}

[Serializable]
public enum GPCollectionType{
    GLOBAL      = 0,
    FRIENDS     = 1
}

/// <summary>
/// Numbered from 1; 0 is not a size.
/// </summary>
[Serializable]
public enum GADBannerSize{
	BANNER            = 1,
	SMART_BANNER      = 2,
	FULL_BANNER       = 3,
	LEADERBOARD       = 4,
	MEDIUM_RECTANGLE  = 5
}


[Serializable]
public enum AdroidActivityResultCodes{
	RESULT_OK         = -1,
	RESULT_CANCELED   = 0,
	RESULT_FIRST_USER = 1
}





[Serializable]
public enum AndroidDialogResult{
	YES             = 0,
	NO              = 1,
	RATED           = 2,
	REMIND          = 3,
	DECLINED        = 4,
	CLOSED          = 5
}



[Serializable]
public enum GADInAppResolution {
	RESOLUTION_SUCCESS      = 0,
	RESOLUTION_FAILURE      = 1,
	RESOLUTION_INVALID_PRODUCT   = 2,
	RESOLUTION_CANCELLED    = 3
}


[Serializable]
public enum BuldSettingsType{
	NATIVE       = 0,
	IXDALOR       = 1
}
