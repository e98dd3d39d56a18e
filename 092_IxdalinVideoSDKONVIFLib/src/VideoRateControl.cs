/*
 * Three integer rate limits, laid out sequentially with 4-byte packing, so they sit in memory in
 * declaration order.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;
using global::System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct VideoRateControl
  {
    public int FrameRateLimit;

    public int EncodingInterval;

    public int BitrateLimit;
  }
