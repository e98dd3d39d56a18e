using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations;

/// <summary>
/// What the file retention step (FileService.ClearFolderAsync) names in its T-SQL and the model does not hold:
/// FileHistory (files it references are kept), DeletedFiles (one row per deleted file) and the table type of its
/// @ids parameter. Only that SQL uses them, so they stay out of the model.
/// </summary>
[DbContext(typeof(CMContext))]
[Migration("20240419000000_AddFileRetentionTables")]
public class AddFileRetentionTables : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.Sql("CREATE TABLE [dbo].[FileHistory] ([File1ID] uniqueidentifier NULL, [File2ID] uniqueidentifier NULL)");
        migrationBuilder.Sql("CREATE TABLE [dbo].[DeletedFiles] ([DeleteDate] datetime NOT NULL, [FileID] uniqueidentifier NOT NULL)");
        migrationBuilder.Sql("CREATE TYPE [dbo].[ids] AS TABLE ([FileID] uniqueidentifier NOT NULL)");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.Sql("DROP TYPE [dbo].[ids]");
        migrationBuilder.Sql("DROP TABLE [dbo].[DeletedFiles]");
        migrationBuilder.Sql("DROP TABLE [dbo].[FileHistory]");
    }
}
