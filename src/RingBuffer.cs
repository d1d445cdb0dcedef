/*
 * Fixed-size FIFO queue of T: writes go at an advancing in-point, and reads take the oldest entry,
 * found by stepping back itsDataCount slots from the in-point.
 */
using UnityEngine;

public class RingBuffer<T>
{
	T[] 		itsBuffer;
	T	        itsVoidValue;
	int			itsSize;
	int			itsInPoint;
	int 		itsDataCount;

	public RingBuffer( int theSize, T theVoidValue )
	{
		itsSize  = theSize;
		itsBuffer = new T[ itsSize ];
		itsVoidValue = theVoidValue;
		itsInPoint = 0;
		itsDataCount = 0;
	}

	public void SetData( T theData )
	{
		// When the buffer is full, new data is dropped rather than overwriting old data.
		if( itsDataCount < itsSize )
		{
			itsBuffer[ itsInPoint ] = theData;
			itsInPoint = ( itsInPoint + 1 ) % itsSize;
			itsDataCount++;
		}
	}

	public T GetData()
	{
		if( 0 < itsDataCount )
		{
			// e.g. size 4, in-point 3 and count 2 give outPoint (3+4-2)%4 = 1.
			var outPoint = ( itsInPoint + itsSize - itsDataCount ) % itsSize;
			itsDataCount--;
			return itsBuffer[ outPoint ];
		}
		// An empty buffer returns the void value given to the constructor.
		return itsVoidValue;
	}

	public int RefDataCount()
	{
		return itsDataCount;
	}

	public void Reset()
	{
		// Discards the contents without clearing slots; the read position is derived from the
		// in-point, so nothing else needs resetting.
		itsDataCount = 0;
	}
}
