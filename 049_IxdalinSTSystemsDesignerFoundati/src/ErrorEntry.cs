/*
 * Records one reported error with its source, message, optional payload, type, context, method
 * name and sequence number, stamped with the time it was created.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class ErrorEntry
{
	public object SourceId { get; private set; }

	public ErrorTypes Type { get; private set; }

	public IErrorContext Context { get; private set; }

	public string Message { get; private set; }

	public object Payload { get; private set; }

	public string MethodName { get; private set; }

	public int SequenceNumber { get; private set; }

	public DateTime DateTime { get; private set; }

	/// <summary>
	/// When omitted, type defaults to UnexpectedError, sequenceNumber to 0 and the other optional
	/// members to null.
	/// </summary>
	public ErrorEntry(object sourceId, string message, object payload = null, ErrorTypes type = ErrorTypes.UnexpectedError, IErrorContext context = null, string methodName = null, int sequenceNumber = 0)
	{
		this.SourceId = sourceId;
		this.Message = message;
		this.Payload = payload;
		this.Type = type;
		this.Context = context;
		this.MethodName = methodName;
		this.SequenceNumber = sequenceNumber;
		// This is local time, not UTC.
		this.DateTime = DateTime.Now;
	}

	public override string ToString()
	{
		// Null members format as empty text, so an entry that has only a message still prints.
		return $"{Message} {DateTime} {SourceId} {Type} {Payload} {MethodName} {SequenceNumber}";
	}
}
