// A game script's calls, run against the device stand-in (stubs/iOS) instead of an iPhone.
using System;
using iOSDevice;
using TELREVIK.iOS.Native.UIKit;
using UnityEngine;

Device.Load();

Console.WriteLine("model: " + UIDevice.CurrentDevice().model);

var label = new UILabel(new Rect(20, 40, 280, 44));
label.text = "Hello from C#";
label.textAlignment = NSTextAlignment.Center;
Console.WriteLine("label on the device: " + Device.Describe(label));
