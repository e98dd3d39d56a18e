namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// E-mail service of the registration, registered by 036 Module. No code in these folders calls a
    /// member of it, so it has none.
    /// </summary>
    public interface IEmailService
    {
    }

    public class EmailService : IEmailService
    {
    }
}
