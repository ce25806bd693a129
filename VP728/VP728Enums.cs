/*
 * Enumerations for two sets of input names, picture layout types and sentinel parameter states.
 */
namespace Teltavex
{
	public enum InputNames
	{
		NONE = -1,
		INPUT1 = 0,
		INPUT2 = 1,
		INPUT3 = 2,
		INPUT4 = 3,
		UXGA1 = 4,
		UXGA2 = 5,
		HDMI1 = 6,
		HDMI2 = 7,
		USB = 8
	}

	public enum InputNames730
	{
		NONE = -1,
		INPUT1 = 0,
		INPUT2 = 1,
		PC1 = 2,
		PC2 = 3,
		PC3 = 4,
		PC4 = 5,
		HDMI1 = 6,
		HDMI2 = 7,
		USB = 8
	}

	public enum PIPType
	{
		NONE = -1,
		PicInPic = 0,
		PicPlusPic = 1,
		Split = 2
	}

	/// <summary>
	/// Both sentinels lie below every value of the other enums here, including NONE at -1.
	/// </summary>
	enum ParamValue
	{
		UNINITIALIZED = -500,
		ERROR = -600
	}
}
