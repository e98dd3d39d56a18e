/*
 * Names the codec profile stored in VideoCodecConfiguration.Profile.
 */
namespace Ixdalin.VideoSDK.ONVIFLib;

using Ixdalin.VideoSDK.ONVIFLib;
using global::System;

public enum CodecProfile
  {
    cpH264Baseline,
    cpH264Main,
    cpH264Extended,
    cpH264High,
    cpMPEG4SP,
    cpMPEG4ASP,
  }
