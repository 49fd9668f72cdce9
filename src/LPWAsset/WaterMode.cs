/*
 * Water mode flags: Simple means neither flag is set, and Reflective and Refractive can combine.
 */
using System;
namespace LPWAsset
{
	[Flags]
	public enum WaterMode
	{
		Simple = 0,
		Reflective = 1,
		Refractive = 2
	}
}
