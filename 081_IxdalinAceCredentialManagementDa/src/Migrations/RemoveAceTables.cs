using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class RemoveAceTables : Migration
    {
    }
}
