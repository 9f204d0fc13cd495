// Stand-in for the Umeng analytics SDK: records the calls the game makes and sends nothing.
using System.Collections.Generic;

namespace Umeng
{
	/// <summary>Umeng game analytics.</summary>
	public static class GA
	{
		/// <summary>Every call made, in order, as "Method:argument" (e.g. "StartLevel:1").</summary>
		public static List<string> calls = new List<string>();

		/// <summary>Reports that a level started.</summary>
		public static void StartLevel(string level)
		{
			calls.Add("StartLevel:" + level);
		}

		/// <summary>Reports that a level was finished.</summary>
		public static void FinishLevel(string level)
		{
			calls.Add("FinishLevel:" + level);
		}
	}
}
