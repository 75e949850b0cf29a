/*
 * Stores a sleep duration; the parameterless constructor sets it to 0 and lets ReadSettings create
 * instances by reflection.
 */
using System;

namespace RenvaVex
{
	public class SleepSettings : Settings
	{
		public SleepSettings() : this(0)
		{
		}

		public SleepSettings(int sleepTime)
		{
			this.SleepTime = sleepTime;
		}
		public void Setup()
		{
			throw new NotImplementedException();
		}
		public int SleepTime { get; set; }
	}
}
