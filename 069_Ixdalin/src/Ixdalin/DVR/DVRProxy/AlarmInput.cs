namespace Ixdalin.DVR.DVRProxy
{
  using System.Runtime;
  using System.Security.Permissions;
  using Ixdalin.VideoSDKs.DVR.DVRProxy;
  using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
  using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
  using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
  using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

  /// <summary xml:lang="en-US">
  /// AlarmInput implianment
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// アラーム入力
  /// </summary>
  internal class AlarmInput : SubDeviceBase, Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInput, Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice
  {
    /// <summary xml:lang="en-US">
    /// Alarm input event sink
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// Alarm input event sink
    /// </summary>
    private SyncList<IAlarmInputEventSink> stateEvent = new SyncList<IAlarmInputEventSink>();

    /// <summary xml:lang="en-US">
    /// <para>Initializes a new instance of the AlarmInput class.</para>
    /// </summary>
    /// <param xml:lang="en-US" name="dvrProxy">
    /// An instance of the DVRProxy class
    /// </param>
    /// <param xml:lang="en-US" name="subDeviceInfo">
    /// SubDeviceInfo class
    /// </param>
    /// <summary xml:lang="ja-JP">
    /// <para>AlarmInput クラスの新しいインスタンスを初期化します。</para>
    /// </summary>
    /// <param name="dvrProxy">DVRProxy のインスタンス</param>
    /// <param name="subDeviceInfo">SubDeviceInfo オブジェクト</param>
    internal AlarmInput(DVRProxy dvrProxy, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo) : base(dvrProxy, subDeviceInfo)
    {
    }

    #region IAlarmInput

    /// <summary xml:lang="en-US">
    /// <para>Gets the current state of the alarm input.</para>
    /// </summary>
    /// <returns>
    /// An AlarmInputStatus value
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アラーム入力の現在の状態を取得します。</para>
    /// </summary>
    /// <returns>AlarmInputStatus 値のいずれか</returns>
    public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus status
    {
      get
      {
        return Converter.Convert(AlarmInputInfo.Status);
      }
    }
   
    /// <summary xml:lang="en-US">
    /// Gets the alarm input specific sub device info
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// アラーム入力の特定のサブデバイス情報を取得します。
    /// </summary>
    public AlarmInputInfo AlarmInputInfo
    {
      get
      {
        // The cast throws InvalidCastException if the stored info is not an AlarmInputInfo.
        return (AlarmInputInfo)this.SubDeviceInfo;
      }

      set
      {
        // The previous info is captured before the field is overwritten so the old and new status
        // and timestamp can be compared.
        AlarmInputInfo oldAlarmInputInfo = this.AlarmInputInfo;
        this.subDeviceInfo = value;

        // check for changes
        if (oldAlarmInputInfo.Status != this.AlarmInputInfo.Status || oldAlarmInputInfo.TimeStamp != this.timestamp)
        {
          this.NotifySubDeviceChanged();
          // Sinks hear of the change after the SubDeviceChanged event, and each receives the
          // already converted new status.
          foreach (IAlarmInputEventSink alarmInputEventSink in this.stateEvent)
          {
            alarmInputEventSink.StatusChanged(this, this.status);
          }
        }
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Registere event sink.</para>
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// <para>イベントスタンプを登録します。</para>
    /// </summary>
    public void AddEventSink(Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInputEventSink value)
    {
      this.stateEvent.Add(value);
    }

    /// <summary xml:lang="en-US">
    /// <para>Remove event sink.</para>
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// <para>イベントスタンプを消去します。</para>
    /// </summary>
    public void RemoveEventSink(Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IAlarmInputEventSink value)
    {
      this.stateEvent.Remove(value);
    }

    /// <summary xml:lang="en-US">
    /// <para>Implements the OnSubDeviceInfo method for the alarm input subdevice.</para>
    /// </summary>
    /// <returns>void</returns>
    /// <summary xml:lang="ja-JP">
    /// <para>アラーム入力サブデバイスのために OnSubDeviceInfo メソッドを実装します。</para>
    /// </summary>
    /// <returns>void</returns>
    public override void OnSubDeviceInfo(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo)
    {
      // Routing through the AlarmInputInfo setter keeps change detection in one place for every
      // update path.
      this.AlarmInputInfo = (AlarmInputInfo)subDeviceInfo;
    }

    #endregion

    /// <summary xml:lang="en-US">
    /// Represent the class as a string
    /// </summary>
    /// <returns>
    /// Container as a string
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// クラスを文字列で表す
    /// </summary>
    /// <returns>文字列としてのコンテナ</returns>
    public override string ToString()
    {
      // The milliseconds are appended because the default DateTime format drops them, and alarm
      // updates can differ by less than a second.
      return string.Format("{0}: {1} {2}.{3}", base.ToString(), this.status, this.timestamp, this.timestamp.Millisecond);
    }
  }
}
