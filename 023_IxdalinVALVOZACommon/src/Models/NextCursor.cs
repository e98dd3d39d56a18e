using System;

namespace Ixdalin.VALVOZA.Common.Models;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// DefaultValue only documents 100; the initializer sets it, and Range applies only when validated.
/// </summary>
public sealed record NextCursor {

    /// <summary>
    /// 分页大小 (默认： 100 , 范围: 1 ~ 1000)
    /// </summary>
    [DefaultValue(value: 100)]
    [Range(minimum: 1, maximum: 1000)]
    public int PageSize { get; init; } = 100;

    /// <summary>
    /// 分页游标 (默认： null)
    /// </summary>
    [DefaultValue(value: null)]
    public string? Cursor { get; init; }
}
