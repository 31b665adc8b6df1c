/*
 * Checks that a label's frame, text and alignment set in script reach the device, reading them
 * back from what Shown reports for the label.
 */
using System.Linq;
using TELREVIK.iOS.Native.UIKit;
using UnityEngine;
using Xunit;

public class LabelTests : DeviceTest
{
	[Fact]
	public void LabelFrameTextAndAlignmentReachTheDevice()
	{
		var label = new UILabel(new Rect(10, 20, 300, 44));
		label.text = "Score: 12";
		label.textAlignment = NSTextAlignment.Right;

		var shown = Shown(label);
		Assert.Equal("UILabel", (string) shown["class"]);
		Assert.Equal(new[] { 10f, 20f, 300f, 44f }, new[] { "x", "y", "width", "height" }.Select(k => (float) shown["frame"][k]));
		Assert.Equal("Score: 12", (string) shown["text"]);
		// The alignment is reported as its integer value, and Right is 2 in iOS's NSTextAlignment.
		Assert.Equal(2, (int) shown["textAlignment"]);
	}
}
