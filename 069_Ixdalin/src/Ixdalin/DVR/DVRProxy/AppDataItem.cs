using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

namespace Ixdalin.DVR.DVRProxy
{
  using System;
  using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

  /// <summary xml:lang="en-US">
  /// Implements the AppDataItem to provide functionality
  /// required for the IAppDataItem interface
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// AppDataItem は、IAppDataItem インターフェイスで
  /// 必要な機能を提供するために、AppDataItem が実装されます
  /// </summary>
  public class AppDataItem : IAppDataItem
  {
    private Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord record;

    /// <summary xml:lang="en-US">
    /// <para>Constructor for the AppDataItem.</para>
    /// </summary>
    /// <param name="record">IAppDataRecord object</param>
    /// <summary xml:lang="ja-JP">
    /// <para>AppDataItem のコンストラクタです。</para>
    /// </summary>
    /// <param name="record">IAppDataRecords オブジェクト</param>
    public AppDataItem(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord record)
    {
      this.record = record;
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the deviceId.</para>
    /// </summary>
    /// <returns>
    /// The deviceId
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>Gets DeviceId を取得します</para>
    /// </summary>
    /// <returns>DeviceId </returns>
    public uint DeviceId
    {
      // The cast is unchecked by default, so a negative device id becomes a large unsigned value
      // instead of an error.
      get { return (uint)record.DeviceId; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the alarm end time of the item</para>
    /// </summary>
    /// <returns>
    /// The alarm end time of the item
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アイテムのアラーム終了時刻を取得します</para>
    /// </summary>
    /// <returns>アイテムのアラーム終了時刻</returns>
    public DateTime EndTimeOfAlarm
    {
      get { return this.record.EndTimeOfAlarm; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the app data fields</para>
    /// </summary>
    /// <returns>
    /// The app data fields
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アプリ データ フィールドを取得します</para>
    /// </summary>
    /// <returns>アプリ データ フィールド</returns>
    public object[] Fields
    {
      get {
        // A new array is converted on every read; ToString reads it once per call.
        return Converter.Convert(record.AppDataFields); 
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the Key items only flag value</para>
    /// </summary>
    /// <returns>
    /// Value the timestamp item (True or false type)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para> KeyItemsOnly フラグが設定されているかどうかを取得します</para>
    /// </summary>
    /// <returns>"TimeStamp" アイテム の値 (True or false型)</returns>
    public bool IsKeyItem
    {
      // Always true; no application data record is treated as a non-key item.
      get { return true; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the App Data item type</para>
    /// </summary>
    /// <returns>
    /// ItemType of the App Data (ItemType 型)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アプリデータのタイプを取得します</para>
    /// </summary>
    /// <returns>アプリ のアイテムのタイプ (ItemType 型)</returns>
    public ItemType ItemType
    {
      get { return ItemType.ItemType_AppData; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the record name</para>
    /// </summary>
    /// <returns>
    /// The record name
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para> Record名を取得してください</para>
    /// </summary>
    /// <returns> Record名</returns>
    public string RecordName
    {
      get { return record.Name; }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the Alarm start time</para>
    /// </summary>
    /// <returns>
    /// Alarm start time of the item
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アイテムのアラーム開始時刻を取得します</para>
    /// </summary>
    /// <returns>アイテムのアラーム開始時刻</returns>
    public DateTime StartTimeOfAlarm
    {
      get { return this.record.StartTimeOfAlarm; }
    }
 
    /// <summary xml:lang="en-US">
    /// <para>Gets the record's TimeStamp</para>
    /// </summary>
    /// <returns>
    /// TimeStamp (Date type)
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>レコードのTimeStamp を取得します</para>
    /// </summary>
    /// <returns>TimeStamp(Date型)</returns>
    public DateTime timestamp
    {
      // The timestamp is the device's own clock, and ArchiveBase uses it to find its place again
      // after a reconnect.
      get { return record.DeviceTimeStamp; }
    }
   
    public override string ToString()
    {
      string retVal = string.Format(
        "AppDataItem: name={0} deviceId={1} alarm start: {2} alarm end: {3}",
        RecordName,
        DeviceId,
        StartTimeOfAlarm,
        EndTimeOfAlarm);

      // Each element is cast to IAppDataField; an element of any other type throws
      // InvalidCastException.
      foreach (IAppDataField appDataField in Fields)
      {
        retVal += "\n\t" + appDataField.ToString();
      }

      return retVal;
    }
  }
}
