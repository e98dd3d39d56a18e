using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Services;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Infrastructure;
using Microsoft.Extensions.Logging.Abstractions;
using Pr22.Processing;
using Xunit;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Tests;

/// <summary>
/// Rules the card and document scans rest on: the Admitto line format, the ARH field parsing and the
/// latest-request-wins semaphore.
/// </summary>
public class ReaderRulesTests
{
    [Fact]
    public void AdmittoParser_ClassicSerialNumber_TakesCardNumberFromFirstEightHexDigits()
    {
        var card = AdmittoCardParser.ParseCardData("MC" + "00000000000" + "0000ABCD" + "CS" + "0");

        Assert.Equal(CardType.CardType_MifareClassic, card.CardType);
        Assert.Equal(CardVariation.CardVariations_CSN, card.CardVariation);
        Assert.Equal("0000043981", card.CardNumber);
        Assert.Equal("000000000000ABCD", card.CodeData);
        Assert.Equal(32, card.CodeLength);
    }

    [Fact]
    public void AdmittoParser_DesfireIxdalinCode_PutsSecondNumberFirstInCodeData()
    {
        var card = AdmittoCardParser.ParseCardData("D1" + "XXXXX" + "04A1B2C3D4E5F6" + "BC" + "0000000255" + "0000000001");

        Assert.Equal(CardVariation.CardVariations_IXDALIN, card.CardVariation);
        Assert.Equal("0000000255", card.CardNumber);
        Assert.Equal("00000001000000FF", card.CodeData);
        Assert.Equal("0004A1B2C3D4E5F6", card.CodeData2);
        Assert.Equal(63, card.CodeLength);
    }

    [Theory]
    [InlineData("MC0000000000000ABCDCS")]
    [InlineData("XX" + "00000000000" + "0000ABCD" + "CS" + "0")]
    [InlineData("D1" + "XXXXX" + "04A1B2C3D4E5F6" + "BC" + "0")]
    public void AdmittoParser_ShortOrUnknownLine_IsNotSupported(string line)
    {
        Assert.Throws<NotSupportedException>(() => AdmittoCardParser.ParseCardData(line));
    }

    [Fact]
    public void ArhParser_ReadsDatesTextAndBinaryAndSkipsBadFields()
    {
        var document = new Document();
        document.Add(new FieldReference(FieldId.BirthDate), new Field(Status.Ok, "XX74-08-12"));
        document.Add(new FieldReference(FieldId.IssueDate), new Field(Status.Ok, "XX04-08-12"));
        document.Add(new FieldReference(FieldId.ExpiryDate), new Field(Status.Error, "2012-4-15"));
        document.Add(new FieldReference((FieldId)ScanDataFieldId.Surname), new Field(Status.Warning, "ERIKSSON"));
        document.Add(new FieldReference((FieldId)ScanDataFieldId.BiometricData), new Field(Status.Ok, binary: "AB"u8.ToArray()));

        var fields = new ArhScannedDocumentParser(NullLogger<ArhScannedDocumentParser>.Instance).ParseDocument(document);

        Assert.Equal(
            new[] { ScanDataFieldId.BirthDate, ScanDataFieldId.IssueDate, ScanDataFieldId.Surname, ScanDataFieldId.BiometricData },
            fields.Select(x => x.FieldId));
        Assert.Equal("1974-08-12T00:00:00.0000000", fields[0].Value);
        Assert.Equal("2004-08-12T00:00:00.0000000", fields[1].Value);
        Assert.Equal(ScanDataFieldStatus.Warning, fields[2].Status);
        Assert.Equal("41 42 " + new string(' ', 14 * 3) + "AB" + new string(' ', 14), fields[3].Value);
    }

    [Fact]
    public async Task CancelSemaphore_NewRequest_CancelsTheRunningOne()
    {
        var semaphore = new CancelSemaphore();
        var first = await semaphore.WaitAsync();

        var secondWait = semaphore.WaitAsync();

        Assert.True(first.IsCancellationRequested);
        Assert.False(secondWait.IsCompleted);
        semaphore.Release();
        var second = await secondWait;
        Assert.False(second.IsCancellationRequested);
        semaphore.Release();
    }
}
