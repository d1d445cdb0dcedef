/*
 * Answers calendar and clock questions about either the live time or a cached snapshot, chosen on
 * each call by a flag. True reads DateTime.Now; false reads the time taken when the class
 * initialized or at the last SetNow. The snapshot lets several checks agree on one moment.
 */
using System;

public static class DateTimeUtil
{
    private static DateTime itsNow = DateTime.Now;

    public static void SetNow()
    {
        itsNow = DateTime.Now;
    }

    private static DateTime GetTime(bool theNowFlag)
    {
        return theNowFlag ? DateTime.Now : itsNow;
    }

    public static bool CheckAprilFool(bool theNowFlag)
    {
        DateTime theTime = GetTime(theNowFlag);
        return theTime.Month == 4 && theTime.Day == 1;
    }

    public static bool CheckHalloween(bool theNowFlag)
    {
        DateTime theTime = GetTime(theNowFlag);
        return theTime.Month == 10 && theTime.Day == 31;
    }

    public static bool CheckLuckyDay(bool theNowFlag)
    {
        // A day ending in 7: the 7th, 17th and 27th.
        return GetTime(theNowFlag).Day % 10 == 7;
    }

    public static bool CheckNewYear(bool theNowFlag)
    {
        DateTime theTime = GetTime(theNowFlag);
        // Covers 1 to 3 January.
        return theTime.Month == 1 && theTime.Day <= 3;
    }

    public static bool CheckSevenstars(bool theNowFlag)
    {
        DateTime theTime = GetTime(theNowFlag);
        return theTime.Month == 7 && theTime.Day == 7;
    }

    public static bool CheckXmas(bool theNowFlag)
    {
        DateTime theTime = GetTime(theNowFlag);
        // Both 24 and 25 December count.
        return theTime.Month == 12 && (theTime.Day == 24 || theTime.Day == 25);
    }

    public static int GetMinute(bool theNowFlag)
    {
        return GetTime(theNowFlag).Minute;
    }

    public static int GetHour(bool theNowFlag)
    {
        return GetTime(theNowFlag).Hour;
    }
}
