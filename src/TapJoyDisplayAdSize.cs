using System.ComponentModel;

//! @brief Supported sizes for display ads
public enum TapjoyDisplayAdSize
{
	// Keep TJCDisplayAdConstants.h in sync with this file.
	
	//! 320x50 (Image ads only)
	[DescriptionAttribute("320x50")]
	SIZE_320X50,
	//! 640x100 (Image ads only)
	[DescriptionAttribute("640x100")]
	SIZE_640X100,
	//! 768x90 (Image ads only)
	[DescriptionAttribute("768x90")]
	SIZE_768X90,
}
