/// <summary>
/// Reads and writes single bits and unsigned fields in a byte array, with the most significant bit
/// first. Bit offset 0 is the 0x80 bit of byte 0, and offset 8 is the 0x80 bit of byte 1. GetInt
/// and SetInt walk a field one bit at a time through GetBit and SetBit, so a field can cross byte
/// edges.
/// </summary>
public static class BitArrayUtil
{
    public static bool GetBit(byte[] theData, int theBitOffset)
    {
        return (theData[theBitOffset >> 3] & (0x80 >> (theBitOffset & 7))) != 0;
    }

    public static void SetBit(byte[] theData, int theBitOffset, bool theValue)
    {
        int theMask = 0x80 >> (theBitOffset & 7);
        if (theValue)
        {
            theData[theBitOffset >> 3] |= (byte)theMask;
        }
        else
        {
            theData[theBitOffset >> 3] &= (byte)~theMask;
        }
    }

    public static int GetInt(byte[] theData, int theBitOffset, int theBitCount)
    {
        int theValue = 0;
        for (int i = 0; i < theBitCount; i++)
        {
            theValue = (theValue << 1) | (GetBit(theData, theBitOffset + i) ? 1 : 0);
        }
        return theValue;
    }

    public static void SetInt(byte[] theData, int theBitOffset, int theBitCount, int theValue)
    {
        for (int i = 0; i < theBitCount; i++)
        {
            SetBit(theData, theBitOffset + i, ((theValue >> (theBitCount - 1 - i)) & 1) != 0);
        }
    }
}
