/*
 * Converts DateTime values to and from text holding their 64-bit binary form as a decimal number.
 */
using UnityEngine;
using System;

public static class TimeUtil {

	public static DateTime GetDateTimeNowUtc() {
		return DateTime.UtcNow;
	}

    public static DateTime ToStringToDateTime(string val) {
		return DateTime.FromBinary(Convert.ToInt64(val));
    }

    public static string ToDateTimeToString(DateTime val) {
		return val.ToBinary().ToString();
    }

}
