using UnityEngine;
using System;


/// <summary>
/// Unity serializes enums by numeric value, so changing these values alters stored data.
/// </summary>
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
/// The values are implicit, from 0 in declaration order. Inserting or reordering members renumbers
/// them.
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
