/*
 * Immutable record holding a read-only list of language strings, empty by default.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.Models.Misc;

public sealed record LanguagesModel
{
    public IReadOnlyList<string> Languages { get; init; } = Array.Empty<string>();
}
