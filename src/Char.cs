/*
 * Static helpers that shift a character code by one: FromInt32 and ToString add one, while Convert
 * subtracts one.
 */
using UnityEngine;
using System;

public struct Char {

	public static char FromInt32(int val) { return (char) (val+1); }

	public static String ToString(char val) {
		int tempVal = val;
		return ((char) (tempVal+1)).ToString();
	}

	static char Convert(char val)
	{
		return (char) (val-1);
	}
}
