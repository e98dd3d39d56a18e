namespace Ixdalin.VALVOZA.Common.Models.Misc;

/// <summary>
/// 版本标识实体
/// </summary>
public sealed record VersionModel {

    /// <summary>
    /// 组件标识 （Serivce Key）
    /// </summary>
    public string? Id { get; set; }

    /// <summary>
    /// 组件名称
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// 组件描述
    /// </summary>
    public string? Description { get; set; }

    /// <summary>
    /// 是否为 API (反之为 Service)
    /// </summary>
    public bool IsApi { get; set; }

    /// <summary>
    /// 版本号
    /// </summary>
    public string? Version { get; set; }

    /// <summary>
    /// 产品化版本号
    /// </summary>
    public string? ProductVersion { get; set; }
}
