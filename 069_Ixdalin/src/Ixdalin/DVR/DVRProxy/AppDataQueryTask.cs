using System;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using Interop.DVRProxyInterfaces;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
  /// <summary xml:lang="en-US">
  /// Implements the AppDataQueryTask to provide functionality
  /// required for the IAppDataQueryTask interface
  /// </summary>
  /// <summary xml:lang="ja-JP">
  /// AppDataQueryTask は、 IAppDataQueryTask リストのインスタンスで
  /// 必要な機能を提供するために、AppDataQueryTask が実装されます
  /// </summary>
  internal class AppDataQueryTask : IAppDataQueryTask
  {
    private AppDataQueryClient client;
    private object syncRoot = new object();

    /// <summary xml:lang="en-US">
    /// <para>Initializes a new instance of the AppDataQueryTask.</para>
    /// </summary>
    /// <param name="client">AppDataQueryClient Object</param>
    /// <summary xml:lang="ja-JP">
    /// <para>AppDataQueryTask の新しいインスタンスを初期化します。</para>
    /// </summary>
    /// <param name="client">AppDataQueryClient オブジェクト</param>
    internal AppDataQueryTask(AppDataQueryClient client)
    {
      this.client = client;
    }

    /// <summary>
    /// A null client means Dispose has run; every later call then throws ObjectDisposedException.
    /// </summary>
    private AppDataQueryClient Client
    {
      get
      {
        lock (this.syncRoot)
        {
          if (this.client == null)
          {
            throw new ObjectDisposedException("AppDataQueryTask");
          }

          return this.client;
        }
      }
    }

    /// <summary xml:lang="en-US">
    /// <para>Cancels the current query task</para>
    /// </summary>
    /// <returns>
    /// void
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>現在のクエリタスクを解除します</para>
    /// </summary>
    /// <returns>void</returns>
    public void Cancel()
    {
      this.Client.Cancel();
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets AppData query hits </para>
    /// </summary>
    /// <param name="from">Index of first hit to get</param>
    /// <param name="to">Index of last hit to get</param>
    /// <returns>
    /// AppDataQueryHits
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>AppData のb クエリ ヒットを取得します </para>
    /// </summary>
    /// <param name="from">最初クエリ ヒットのインデックスを取得する</param>
    /// <returns>AppDataQueryHits</returns>
    /// <param name="to">クエリ ヒット の最終のインデックスを取得する</param>
    public IAppDataQueryHit[] GetHits(int from, int to)
    {
      // The indices are passed to the service as they are, with no check here.
      return Converter.Convert(this.Client.GetHits(from, to));
    }

    /// <summary xml:lang="en-US">
    /// <para>Gets the status of the current query task</para>
    /// </summary>
    /// <param name="status">TaskStatus status value</param>
    /// <param name="progress">Progress in percent</param>
    /// <param name="hitCount">Number of hits in the query result</param>
    /// <returns>
    /// void
    /// </returns>
    /// <summary xml:lang="ja-JP">
    /// <para>現在クエリ タスクのステータスを取得します</para>
    /// </summary>
    /// <param name="status">TaskStatus 値のいずれか</param>
    /// <param name="progress">パーセントの進捗状況</param>
    /// <param name="hitCount">クエリ結果のヒット数</param>
    /// <returns>void</returns>
    public void GetStatus(out TaskStatus status, out int progress, out int hitCount)
    {
      // Progress and the hit count come straight from the service; only the status value is
      // converted.
      status = Converter.Convert(this.Client.GetStatus(out progress, out hitCount));
    }

    /// <summary xml:lang="en-US">
    /// <para>Releases the resources used by the </para>
    /// <para>IAppDataQueryTask.</para>
    /// </summary>
    /// <summary xml:lang="ja-JP">
    /// <para>Disposeメソッドは、このコンポーネントが使用する </para>
    /// <para>リソースを解放します。</para>
    /// </summary>
    public void Dispose()
    {
      // Dispose can be called more than once; only the first call hands the client to
      // DisposableMgr.
      lock (this.syncRoot)
      {
        if (this.client != null)
        {
          DisposableMgr.Instance.Add(this.client);
          this.client = null;
        }
      }
    }
  }
}
