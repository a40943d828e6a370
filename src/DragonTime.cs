/*
 * Holds an end DateTime, which defaults to DateTime.MinValue, and an integer duesec.
 */
using System;
public class DragonTime
{
	public DateTime overTime = new DateTime ();
	public int duesec;
}
