namespace Ixdalin.VALVOZA.MAP5000.Client.Extensions;

public static class ApiExceptionExtensions
{
    /// <summary>The error text the panel sent with a 400 answer, else the exception's message.</summary>
    public static string ErrorMessage(this ApiException<Error400> exception) => ErrorMessage(exception, exception.Result?.Message);

    /// <summary>The error text the panel sent with a 409 answer, else the exception's message.</summary>
    public static string ErrorMessage(this ApiException<Error409> exception) => ErrorMessage(exception, exception.Result?.Message);

    private static string ErrorMessage(ApiException exception, string? panelMessage) =>
        string.IsNullOrWhiteSpace(panelMessage) ? exception.Message : panelMessage;
}
