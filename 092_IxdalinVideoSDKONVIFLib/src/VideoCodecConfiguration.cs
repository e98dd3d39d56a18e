/*
 * Blittable codec settings, laid out sequentially with 4-byte packing for passing over COM.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct VideoCodecConfiguration
  {
    public int GovLength;

    public CodecProfile Profile;
  }
