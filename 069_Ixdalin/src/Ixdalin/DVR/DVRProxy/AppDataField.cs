using System;
using System.Runtime.InteropServices;

namespace Ixdalin.DVR.DVRProxy
{
  using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

  /// <summary xml:lang="en-US">
  /// Implements the AppdataField to provide functionality
  /// required for the AppDataField interface
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// AppDataField インターフェイスが要求する
  /// 機能を提供するために、AppDataField が実装されます
  /// </summary>
  [ComVisible(false)]
  public struct AppDataField : Interop.DVRProxyInterfaces.AppDataField, IAppDataField
  {
    private string name;
    private string value;

    /// <summary xml:lang="en-US">
    /// <para>Initializes a new instance of the AppDataField.</para>
    /// </summary>
    /// <param name="name">name of app data field</param>
    /// <param name="value">value of app data </param>
    /// <summary xml:lang="ja-JP">
    /// <para>AppDataField の新しいインスタンスを初期化します。</para>
    /// </summary>
    /// <param name="name">アプリ データ フィールドの名前</param>
    /// <param name="value">アプリデータの値</param>
    public AppDataField(string name, string value)
    {
      this.name = name;
      this.value = value;
    }
    
    /// <summary xml:lang="en-US">
    /// <para>Gets or sets the name</para>
    /// </summary>
    /// <returns>
    /// name (String type)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>名前を取得または設定します</para>
    /// </summary>
    /// <returns>名前 (String型)</returns>
    public string Name
    {
      get { return name; }
      // A setter on a struct has effect only on a variable, not on a copy returned from a property
      // or indexer.
      set{ name = value; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets or sets the value</para>
    /// </summary>
    /// <returns>
    /// value (String type)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>値を取得または設定します</para>
    /// </summary>
    /// <returns>値(String型)</returns>
    public string Value
    {
      get { return value; }
      set { this.value = value; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Returns the field as a string</para>
    /// </summary>
    /// <returns>
    /// formatted string (String type)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>このメソッドは、フィールドを文字列で返します</para>
    /// </summary>
    /// <returns>フォーマット変換された文字列 (String型)</returns>
    public override string ToString()
    {
      // A null name or value is shown as empty text.
      return string.Format("{0}: {1}", Name, Value);
    }
  }
}
