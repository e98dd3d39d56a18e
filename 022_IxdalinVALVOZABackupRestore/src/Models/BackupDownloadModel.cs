/*
 * Pairs the bytes of a backup with the name it is downloaded under.
 */
using System;
using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

public sealed record BackupDownloadModel
{
    public BackupDownloadModel(ImmutableArray<byte> content, string name)
    {
        // A null, empty or whitespace name throws, while Content is not checked.
        ArgumentException.ThrowIfNullOrWhiteSpace(name);
        Content = content;
        Name = name;
    }

    public ImmutableArray<byte> Content { get; }
    public string Name { get; }
}
