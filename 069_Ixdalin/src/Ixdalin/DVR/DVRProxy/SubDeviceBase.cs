using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;

namespace Ixdalin.DVR.DVRProxy
{
  using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
  using System;

  /// <summary xml:lang="en-US">
  /// ISubDevice
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// サブデバイス
  /// </summary>
  internal abstract class SubDeviceBase : ISubDeviceEx
  {
    /// <summary xml:lang="en-US">
    /// subdevice
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// サブデバイス
    /// </summary>
    protected SubDeviceInfo subDeviceInfo;

    /// <summary xml:lang="en-US">
    /// DVR Proxy
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// DVR Proxy
    /// </summary>
    private DVRProxy dvrProxy;

    /// <summary>
    /// Backing store for SubDeviceChanged; the explicit add and remove accessors forward to it so
    /// subclasses raise the event only through NotifySubDeviceChanged.
    /// </summary>
    private event System.EventHandler<SubDeviceChangedEventArgs> subDeviceChanged;

    /// <summary xml:lang="en-US">
    /// <para>Initializes a new instance of the SubDeviceBase class.</para>
    /// </summary>
    /// <param xml:lang="en-US" name="dvrProxy">
    /// An instance of the DVRProxy class
    /// </param>
    /// <param xml:lang="en-US" name="subDeviceInfo">
    /// SubDeviceInfo class
    /// </param>
    /// <summary xml:lang="ja-JP">
    /// <para>SubDeviceBase クラスの新しいインスタンスを初期化します。</para>
    /// </summary>
    /// <param name="dvrProxy">DVRProxy のインスタンス</param>
    /// <param name="subDeviceInfo">SubDeviceInfo オブジェクト</param>
    internal SubDeviceBase(DVRProxy dvrProxy, SubDeviceInfo subDeviceInfo)
    {
      this.dvrProxy = dvrProxy;
      this.subDeviceInfo = subDeviceInfo;
    }

    /// <summary xml:lang="en-US">
    /// Abstract method
    /// </summary>
    /// <param xml:lang="en-US" name="subDeviceInfo">
    /// SubDeviceInfo class
    /// </param>
    /// <summary xml:lang="ja-JP">
    /// 抽象メソッド
    /// </summary>
    /// <param name="subDeviceInfo">SubDeviceInfo オブジェクト</param>
    public abstract void OnSubDeviceInfo(SubDeviceInfo subDeviceInfo);

    #region ISubDevice

    /// <summary xml:lang="en-US">
    /// <para>Gets the ID of the subdevice.</para>
    /// </summary>
    /// <returns>
    /// A Guid value
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>サブデバイスの ID を取得します。</para>
    /// </summary>
    /// <returns>サブデバイスの ID</returns>
    public Guid Id
    {
      get
      {
        return this.subDeviceInfo.Id;
      }
    }
   
    /// <summary xml:lang="en-US">
    /// <para>Gets the type of device that this subdevice belongs to.</para>
    /// </summary>
    /// <returns>
    /// A SubDeviceType object
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>このサブデバイスが属するデバイスの種類を取得します。</para>
    /// </summary>
    /// <returns>いずれかの SubDeviceType 値</returns>
    public Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType DeviceType
    {
      get
      {
        return Converter.Convert(this.subDeviceInfo.DeviceType);
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the name of the subdevice.</para>
    /// </summary>
    /// <returns>A string.</returns>
    /// <summary xml:lang="ja-JP">
    /// <para>サブデバイスの名前を取得します。</para>
    /// </summary>
    /// <returns>サブデバイスの名前</returns>
    public string Name
    {
      get
      {
        return this.subDeviceInfo.Name;
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the description of the subdevice.</para>
    /// </summary>
    /// <returns>
    /// A string Value.
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>サブデバイスの説明を取得します。</para>
    /// </summary>
    /// <returns>サブデバイスの説明</returns>
    public string Description
    {
      get
      {
        return this.subDeviceInfo.Description;
      }
    }

    /// <summary xml:lang="en-US">
    /// Gets a service factory for the subdevice
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// サブデバイスのサービス ファクトリを取得します
    /// </summary>
    public VideoSDKs.DVR.DVRProxy.Core.IServiceFactory Factory
    {
      get
      {
        // A new ServiceFactory is built on every read, bound to the current DVRProxy and subdevice
        // info, so callers who cache it keep the old info.
        return new ServiceFactory(this.DVRProxy, this.subDeviceInfo);
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets or sets the information of the subdevice.</para>
    /// </summary>
    /// <returns>A SubDeviceInfo object.</returns>
    /// <summary xml:lang="ja-JP">
    /// <para>サブデバイスの情報を取得または設定します。</para>
    /// </summary>
    /// <returns>サブデバイスの情報</returns>
    public VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo SubDeviceInfo
    {
      get
      {
        return this.subDeviceInfo;
      }

      set
      {
        // Setting the info does not assign the field here; the subclass decides how to store it
        // and whether to raise change notifications.
        this.OnSubDeviceInfo(value);
      }
    }
   
    /// <summary xml:lang="en-US">
    /// <para>Occurs when the device or subdevice changes.</para>
    /// </summary>
    /// Changes include:
    /// -Changes in the accessibility of the device or subdevice.
    /// -Changes in the relative position of a subdevice in the device tree.
    /// -Changes in the device or subdevice’s configuration.
    /// <summary xml:lang="ja-JP">
    /// <para>デバイスまたはサブデバイスの特性が変化したときに発生します。</para>
    /// </summary>
    /// 注意
    /// 変化には、次が含まれます。
    /// ・デバイスまたはサブデバイスのアクセス可能性の変化
    /// ・デバイスツリー内のサブデバイスの相対位置の変化
    /// ・デバイスおよびサブデバイスの構成の変化
    public event System.EventHandler<SubDeviceChangedEventArgs> SubDeviceChanged
    {
      add
      {
        this.subDeviceChanged += value;
      }

      remove
      {
        this.subDeviceChanged -= value;
      }
    }

    #endregion

    /// <summary>
    /// 时间戳
    /// </summary>
    public DateTime timestamp
    {
      get
      {
        // Reads through the SubDeviceInfo property, so the value follows whatever info the
        // subclass last stored.
        return SubDeviceInfo.TimeStamp;
      }
    }

    /// <summary xml:lang="en-US">
    /// DVR Proxy
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// DVR Proxy
    /// </summary>
    public DVRProxy DVRProxy
    {
      get
      {
        return this.dvrProxy;
      }

      set
      {
        this.dvrProxy = value;
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Call all listener callback functions when the device or subdevice changes.</para>
    /// </summary>
    /// Changes include:
    /// -Changes in the accessibility of the device or subdevice.
    /// -Changes in the relative position of a subdevice in the device tree.
    /// -Changes in the device or subdevice’s configuration.
    /// <summary xml:lang="ja-JP">
    /// <para>デバイスまたはサブデバイスの特性が変化したときに、登録されたコール バック関数 (リスナー) をコールします。</para>
    /// </summary>
    /// 注意
    /// 変化には、次が含まれます。
    /// ・デバイスまたはサブデバイスのアクセス可能性の変化
    /// ・デバイスツリー内のサブデバイスの相対位置の変化
    /// ・デバイスおよびサブデバイスの構成の変化
    protected virtual void NotifySubDeviceChanged()
    {
      // Copying the delegate first keeps a handler removed on another thread from leaving a null
      // between the check and the call.
      var eventHandler = this.subDeviceChanged;
      if (eventHandler != null)
      {
        // The event args carry the info object as it is at the time of the call, after the
        // subclass has already replaced it.
        eventHandler(this, new SubDeviceChangedEventArgs(SubDeviceInfo));
      }
    }

    public override string ToString()
    {
      // Formats the name alone; a null name gives an empty string rather than an exception.
      return string.Format("{0}", this.Name);
    }
  }
}
