using System;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Interop.DVRProxyInterfaces;

namespace Ixdalin.DVR.DVRProxy
{
  /// <summary xml:lang="en-US">
  /// Implements the AppDataQueryHit to provide functionality
  /// required for getting AppDataQueryHit
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// AppDataQueryHit は、AppDataQueryHit機能取得 
  /// する為に必要な機能を提供するために、AppDataQueryHit が実装されます
  /// </summary>
  public class AppDataQueryHit : IAppDataQueryHit
  {
    /// <summary>
    /// A thin wrapper; every read goes through to the wrapped service hit.
    /// </summary>
    private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataQueryHit hit;
    
    /// <summary xml:lang="en-US">
    /// <para>Constructor for main app data.</para>
    /// </summary>
    /// <param name="hit">AppDataQueryHit object</param>
    /// <summary xml:lang="ja-JP">
    /// <para>メインアプリのデータのコンストラクタです</para>
    /// </summary>
    /// <param name="hit">AppDataQueryHit オブジェクト</param>
    public AppDataQueryHit(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataQueryHit hit)
    {
      this.hit = hit;
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets app data fields</para>
    /// </summary>
    /// <returns>
    /// AppDataFields[] 
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アプリ データ フィールドを取得します</para>
    /// </summary>
    /// <returns>AppDataFields[] </returns>
    public Interop.DVRProxyInterfaces.AppDataField[] Fields
    {
      // The fields are converted on every read, so each call returns a new array.
      get { return Converter.Convert(this.hit.AppDataFields); }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the start date from hit</para>
    /// </summary>
    /// <returns>
    /// start date
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>ヒットから「開始日」を取得します</para>
    /// </summary>
    /// <returns>開始日</returns>
    public DateTime From
    {
      // The range is in the clock of the wrapped hit, with no time zone conversion.
      get { return hit.From; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the end date from hit</para>
    /// </summary>
    /// <returns>
    /// End date
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>ヒット「終了日」を取得します</para>
    /// </summary>
    /// <returns>終了日</returns>
    public DateTime To
    {
      get { return hit.To; }
    }
  }
}
