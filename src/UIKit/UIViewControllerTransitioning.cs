using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
}
