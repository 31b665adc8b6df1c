namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// iOS's values; UILabel sends them to native code as an int.
	/// </summary>
	public enum NSTextAlignment {
	    Left = 0,
	    Center = 1,
	    Right = 2,
	    Justified = 3,
	    Natural = 4
	}

}
