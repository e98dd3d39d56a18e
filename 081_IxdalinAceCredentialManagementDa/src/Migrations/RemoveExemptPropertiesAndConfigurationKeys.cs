using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class RemoveExemptPropertiesAndConfigurationKeys : Migration
    {
    }
}
